/*
 * SVGA gift player. Init spawns the SVGA prefab under the given parent. OnPlaySvga plays the SVGA
 * URL with the reply's data.attr entries, converted to AttrResponse objects, and passes the
 * completion callback.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SimpleJSON;
using Selrevio;
using UnityEngine;

public class GiftPlayer:GiftPlayerBase
{
    SvgaComponent svgaComponent;
    public override void Init(JSONNode jsonNode, GameObject[] relatedGameObject)
    {
        base.Init(jsonNode, relatedGameObject);
        var svgaGo = GameObject.Instantiate(svgaPrefab, svgaParent);
        svgaGo.transform.localScale = Vector3.one;
        svgaGo.transform.localPosition = Vector3.zero;
        svgaComponent = svgaGo.GetComponent<SvgaComponent>();
    }

    protected override void OnPlaySvga()
    {
        svgaComponent.PlaySvga(svagUrl,GetAttrList(),1,onCompleted);
    }

    private List<AttrResponse> GetAttrList()
    {
        // The SimpleJSON array is turned back into JSON text so Newtonsoft can deserialize it into
        // typed items.
        var jsonStr = giftNode["data"]["attr"].AsArray.ToString();
        Debugger.Log("AttrJSON:"+jsonStr);
        var attrList = JsonConvert.DeserializeObject<List<AttrResponse>>(jsonStr);

        return attrList;
    }
}
