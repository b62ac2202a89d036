/*
 * Keeps a playlist on an object that survives scene loads. Each frame, while the attached
 * AudioSource is idle, it hands the first entry to MobUIMusicManager, then applies the saved music
 * setting to volume and mute.
 */
using UnityEngine;
using System.Collections.Generic;
using MobUI.Manager; 

public class MusicManagerBehaviour : MonoBehaviour {

	public List<AudioClip> Sounds;

    private List<MusicInfo> playList;

    public List<MusicInfo> PlayList { get { return this.playList; } set { this.playList = value; } }

	// Use this for initialization
	void Awake () {
        playList = new List<MusicInfo>();
        DontDestroyOnLoad(gameObject);
	}

    void OnDestroy()
    {
        playList.Clear();
        playList = null;
    }

    // Update is called once per frame
    void Update()
    {
        if (playList.Count != 0 && !audio.isPlaying)
        {
            MusicInfo info = playList[0];
            List<MusicInfo> rest = playList.GetRange(1, playList.Count - 1);
            MobUIMusicManager.Singleton.PlayMusic(info.Music, info.Loop);
            playList.AddRange(rest);
        }

        // A disabled music setting gives volume 0 rather than muting.
        audio.volume = (MobUILoadSaveManager.Singleton.GetMusic()) ? MobUIMusicManager.Singleton.MusicVolume : 0;
        audio.mute = MobUIMusicManager.Singleton.Mute;
	}
}
