/*
 * StartRoll shows the object with an empty result, then NewRoll shows the number after 1.25
 * seconds and hides the object a second later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RandomRoll : UnityEngine.MonoBehaviour {
    public UnityEngine.UI.Text _rollText;
    public UnityEngine.UI.Text _resultText;

    int times = 0;

    void Awake() {
    }

    public void StartRoll(int result) {
        gameObject.SetActive(true);
        _resultText.text = "";
        StartCoroutine(NewRoll(result));
    }

    IEnumerator NewRoll(int result) {
        yield return new WaitForSeconds(1.25f);
        _resultText.text = result.ToString();
        yield return new WaitForSeconds(1f);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Counts _rollText from 0 to 29, one step per frame, then resets the counter, shows the result
    /// and hides the object after a second.
    /// </summary>
    IEnumerator Roll(int result) {
        while (times < 30) {
            _rollText.text = times.ToString();
            times++;
            yield return null;
        }

        times = 0;
        _rollText.text = "0";
        _resultText.text = result.ToString();
        yield return new WaitForSeconds(1f);
        this.gameObject.SetActive(false);
    }
}
