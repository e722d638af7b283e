/*
 * GiftPlayerBase subclass whose own Init only keeps the node and whose Play and SVGA hook are
 * empty.
 */
using SimpleJSON;
using UnityEngine;

public class NativeGiftPlayer : GiftPlayerBase
{
    private JSONNode jsonNode;

    public void Init(JSONNode jsonNode, GameObject[] relatedGameObject)
    {
        this.jsonNode = jsonNode;
    }

    public void Play()
    {
    }

    protected override void OnPlaySvga()
    {
    }
}
