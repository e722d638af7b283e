using System;
using System.Collections.Generic;
using Common;
using Common.Config;
using SelveVia;
using UnityEngine;

/// <summary>
/// Builds avatars: loads a player's dress onto a scene actor, turns a preset character into its
/// body, worn tabs and part prefabs, and keeps the shared clip prefab that replaces a character's
/// idle animation.
/// </summary>
public class AvatarManager
{
    private static AvatarManager _instance;

    public static AvatarManager instance
    {
        get { return _instance ??= new AvatarManager(); }
    }

    /// <summary>The player's own dress, as the dressing server last answered it.</summary>
    public static PlayerDataSC playerData;

    /// <summary>Keeps the player's own dress (the dressing dialog writes it on each answer).</summary>
    public static void WriteData(PlayerDataSC data)
    {
        playerData = data;
    }

    /// <summary>The player's sex as the dress data holds it (SexType's numbers).</summary>
    public static int GetSex(PlayerDataSC playerData) => playerData.data.sex;

    /// <summary>
    /// Loads a prop prefab and puts it in the character's hand: under the bone of that name, at
    /// the bone's place, turned by the given angles. Clearing the loader takes the prop away.
    /// </summary>
    public ResLoader AddHandheldObject(GameObject target, string prefabName, string boneName, Vector3 eulerAngles)
    {
        return ResourceManager.instance.CreateLoader(AssetType.Prefab, prefabName, prefabName, obj =>
        {
            var prop = obj as GameObject;
            Transform bone = SelveVia.Utils.GameObjectUtils.GetBindPoint(target, boneName);
            if (prop == null || bone == null) return;
            prop.transform.SetParent(bone, false);
            prop.transform.localPosition = Vector3.zero;
            prop.transform.localEulerAngles = eulerAngles;
        });
    }

    /// <summary>The loaded ReplaceAnimationClips prefab, shared by every character, and its loader.</summary>
    public GameObject replaceAnimClipsGo;
    public ResLoader replaceAnimClipsGoResLoader;

    /// <summary>
    /// Makes the player's character on the actor and loads it; onModelLoaded runs once the skeleton
    /// and parts are in place.
    /// </summary>
    public Character LoadAvatar(ISKActorEntity actorEntity, PlayerDataSC playerData, Action<int> onModelLoaded)
    {
        var character = new Character(actorEntity, playerData);
        character.RegisterModelLoaded(onModelLoaded);
        character.Load();
        return character;
    }

    /// <summary>
    /// A preset character as the body resource, the tabs it wears and the prefabs to load (its head
    /// first, then its clothes). isGame takes the clothes the game needs, else those of the close
    /// shot; a cloth missing from ConfAvatarParts is left out.
    /// </summary>
    public static void SetAvatarCharacterData(ConfAvatarCharacter conf, out string resName, out List<AvatarTabData> avatarTabsList,
        out List<string> parts, bool isGame = false)
    {
        resName = conf.bodyRes;
        avatarTabsList = new List<AvatarTabData>();
        parts = new List<string>();
        if (!string.IsNullOrEmpty(conf.headRes))
        {
            parts.Add(conf.headRes);
        }
        int[] clothes = (isGame ? conf.clothList_game : conf.clothList) ?? new int[0];
        foreach (int sn in clothes)
        {
            ConfAvatarParts part = ConfAvatarParts.Get(sn);
            if (part == null)
            {
                Debugger.LogError("没有找到 Avatar sn=" + sn);
                continue;
            }
            if (part.cloth_type != null && part.cloth_type.Length > 0)
            {
                avatarTabsList.Add(new AvatarTabData(part.cloth_type[0], part.sn));
            }
            parts.Add(part.prefab_name);
        }
    }
}

/// <summary>
/// On the ReplaceAnimationClips prefab: the clips that can stand in for a character's own.
/// </summary>
public class ReplaceAnimationClips : MonoBehaviour
{
    public AnimationClip[] clips = new AnimationClip[0];

    public AnimationClip GetClipByName(string clipName)
    {
        return Array.Find(clips, c => c != null && c.name == clipName);
    }
}
