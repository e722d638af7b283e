/*
 * Pools AVPro MediaPlayer components under one "MediaPlayers" root that survives scene loads.
 * GetMediaPlayer reuses an idle player or creates one, and either way turns off auto open, auto
 * start and looping. RecycleMediaPlayer clears the player's listeners, stops and closes it,
 * destroys its texture, deactivates it and pushes it for reuse.
 */
using System.Collections.Generic;
using RenderHeads.Media.AVProVideo;
using UnityEngine;

public static class CommonMediaPlayer
{
  private static Transform _playerParent;

  private static Transform playerParent
  {
    get
    {
      if (_playerParent == null)
      {
        _playerParent = new GameObject("MediaPlayers").transform;
        // Keeps the root alive across scene loads so players in the pool are not destroyed with a
        // scene.
        GameObject.DontDestroyOnLoad(_playerParent);
      }
      return _playerParent;
    }
  }

  private static Stack<MediaPlayer> idleMedias = new Stack<MediaPlayer>();

  public static MediaPlayer GetMediaPlayer()
  {
    if (idleMedias.Count > 0)
    {
      MediaPlayer mediaPlayer = idleMedias.Pop();
      // An entry destroyed while in the pool compares equal to null, so the call recurses to take
      // the next entry or create a new one.
      if(mediaPlayer == null)
      {
        return GetMediaPlayer();
      }
      mediaPlayer.AutoOpen = false;
      mediaPlayer.AutoStart = false;
      mediaPlayer.Loop = false;
      Utils.SafeActive(mediaPlayer,true);
      return mediaPlayer;
    }
    else
    {
      GameObject newPlayerObj = new GameObject("MediaPlayer");
      newPlayerObj.transform.SetParent(playerParent);
      MediaPlayer mediaPlayer = newPlayerObj.AddComponent<MediaPlayer>();
      mediaPlayer.AutoOpen = false;
      mediaPlayer.AutoStart = false;
      mediaPlayer.Loop = false;
      return mediaPlayer;
    }
  }

  public static void RecycleMediaPlayer(MediaPlayer player)
  {
    if(player == null)
    {
      return;
    }
    ResetMediaPlayer(player);
    idleMedias.Push(player);
    Utils.SafeActive(player,false);
  }

  public static void ResetMediaPlayer(MediaPlayer player)
  {
    // Removes the previous owner's OnEvents, so a reused player does not call into a controller
    // that no longer owns it.
    player.Events.RemoveAllListeners();
    player.Stop();
    player.CloseMedia();
    if(player.TextureProducer != null)
    {
      var texture = player.TextureProducer.GetTexture();
      if(texture != null)
      {
        GameObject.Destroy(texture);
      }
    }
  }
}
