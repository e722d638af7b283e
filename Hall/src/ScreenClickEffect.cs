/*
 * Spawns an effect where a touch begins. ScreenEfObj loads a prefab asynchronously and keeps it as
 * an inactive template that survives scene loads. Start creates one such template. Each Update
 * converts every touch in its Began phase to a world position through the UI camera and clones the
 * template there as a child. The clone gets ScreenEffectLive, which removes it after three
 * seconds. Nothing spawns when isShow is false or ILCodeMain.msInGameIndex is 0.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ScreenEfObj
{
    public GameObject mGo = null;
    private ResLoader mLoader;
    private string mName;

    public ScreenEfObj(string name)
    {
        mName = name;
        mLoader = ResourceManager.instance.CreateLoader(AssetType.Prefab, name, "ClickEffect",
            OnPrefabLoad, null, "");
    }

    private void OnPrefabLoad(object O)
    {
        mGo = (GameObject) O;

        // Kept inactive so the template itself never shows; ShowEffect activates each clone.
        mGo.SetActive(false);
        
        Object.DontDestroyOnLoad(mGo);
    }
}

public class ScreenClickEffect : MonoBehaviour
{
    public bool isShow = true;
    List<ScreenEfObj> mEffectLst = new List<ScreenEfObj>();
    List<string> mEffectNameLst = new List<string>();

    void Start()
    {
        mEffectLst.Add(new ScreenEfObj("Eff_PingMu_dianjitexiao"));
    }

    void Update()
    {
          if (!isShow)
              return;

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);

            if (t.phase == TouchPhase.Began)
            {
                Vector3 uiPos = TransPosition(t.position);

                var touch = new Vector3(uiPos.x, uiPos.y, 0);

                ShowEffect(touch.x, touch.y);
            }
        }
    }

    Vector3 TransPosition(Vector3 pos)
    {
        // The cast to Vector2 drops the camera depth, and the caller then sets z to 0.
        return ((Vector2)UIRoot.instance.GetUICamera().ScreenToWorldPoint(pos));
    }

    private void ShowEffect(float x, float y)
    {
        if (ILCodeMain.msInGameIndex == 0)
            return;

        // With no templates registered there is nothing to clone.
        if (null == mEffectLst || (null != mEffectLst && mEffectLst.Count < 1))
            return;

        GameObject view = Instantiate(mEffectLst[0].mGo);

        view.AddComponent<ScreenEffectLive>();
        view.SetActive(true);
        view.transform.parent = this.transform;
        // The position is set after parenting, in world space, so the clone appears exactly at the
        // touch point.
        view.transform.position = new Vector3(x, y, 0);
    }
}
