/*
 * Creates the template prefab under this object on the first SpawnGo and returns that same
 * instance on later calls. A new one is created only after the cached instance is gone.
 */
using UnityEngine;

public class WkSpawnPrefab : MonoBehaviour {
  
    public GameObject templatePrefab;

    private GameObject widgetGo;
    public  GameObject SpawnGo()
    {
        if (widgetGo == null)
        {
            widgetGo = GameObject.Instantiate(templatePrefab);
            widgetGo.transform.parent = gameObject.transform;
            // Scale and local position are reset after parenting, so the instance sits at this
            // object's origin.
            widgetGo.transform.localScale = Vector3.one;
            widgetGo.transform.localPosition = Vector3.zero;
        }
        return widgetGo;
    }
}
