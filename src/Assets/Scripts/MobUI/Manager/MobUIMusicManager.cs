/*
 * Plays background music and sound effects through a lazily created singleton. MusicInfo pairs a
 * clip with its loop flag so clips can be queued on the behaviour's PlayList, while PlayMusic
 * clears that queue and starts a clip at once. The music object is made on demand as a GameObject
 * carrying MusicManagerBehaviour and an AudioSource. Sound effects go through NGUITools and are
 * gated by both the saved sound setting, re-read at most once a second, and the in-memory Mute
 * flag.
 */
using System;
using UnityEngine;

namespace MobUI.Manager
{
	public struct MusicInfo 
	{
		private AudioClip music;
		private bool loop;
			
		public MusicInfo (AudioClip music, bool loop)
		{
			this.music = music;
			this.loop = loop;
		}
		
		public bool Loop
		{
			get{return loop;}
			set{loop = value;}
		}
			
		public AudioClip Music
		{
			get{return music;}
			set{music=value;}
		}
	}
	public class MobUIMusicManager
	{
		private static MobUIMusicManager singleton;
		private MusicManagerBehaviour musicManagerBehaviour;
		private float musicVolume;
		private bool mute;
		private DateTime lastUpdate;
		private bool isSoundActive;
		
		public MobUIMusicManager ()
		{
			mute = false;
			musicVolume = 1f;
		}
		
		
		/// <summary>
		/// Singleton of the MobUIMusicManager.
		/// </summary>
		public static MobUIMusicManager Singleton {
			get {
				if (singleton == null) {
					singleton = new MobUIMusicManager();
				}
				return singleton;
			}
		}
		
		/// <summary>
		/// Creates the "MusicManager" object on first access; a destroyed Unity object compares
		/// equal to null, so a new one is created in that case.
		/// </summary>
		public MusicManagerBehaviour MusicManagerBehaviour
		{
			get{
				if(musicManagerBehaviour == null){
					GameObject musicManager = new GameObject("MusicManager");
					musicManager.AddComponent<MusicManagerBehaviour>();
					musicManager.AddComponent<AudioSource>();
					musicManagerBehaviour = musicManager.GetComponent<MusicManagerBehaviour>();
				}
				return musicManagerBehaviour;	
			}
			set{musicManagerBehaviour=value;}
		}
		public AudioClip CurrentMusic 
		{
			get
			{
				if(MusicManagerBehaviour != null && MusicManagerBehaviour.audio.clip != null){
					return MusicManagerBehaviour.audio.clip;
				}
				return null;
			}
		}
		
		public float MusicVolume
		{
			get{return musicVolume;}
			set{musicVolume = value;}			
		}
		
		public bool Mute
		{
			get{return mute;}
			set{mute = value;}			
		}

		/// <summary>
		/// Reads the saved setting at most once per second; lastUpdate starts at DateTime.MinValue,
		/// so the first read always loads it.
		/// </summary>
		public bool IsSoundActive
		{
			get{
				if((DateTime.Now-lastUpdate).TotalSeconds>=1.0)
				{
					isSoundActive = MobUILoadSaveManager.Singleton.GetSound();
					lastUpdate = DateTime.Now;
				}
				
				return isSoundActive;
			}
		}
		
		/// <summary>
		/// Clears PlayList before starting, so earlier PlayMusicQueued entries are discarded.
		/// </summary>
		public void PlayMusic(AudioClip music, bool loop)  {
			if(MusicManagerBehaviour != null){
				MusicManagerBehaviour.PlayList.Clear();
				MusicManagerBehaviour.audio.clip = music;
				MusicManagerBehaviour.audio.loop = loop;
				MusicManagerBehaviour.audio.Play();
			}
		}
		
		
		public void PlayMusicQueued(AudioClip music, bool loop) {
			if(MusicManagerBehaviour != null){
				MusicManagerBehaviour.PlayList.Add( new MusicInfo(music, loop) );
			}
		}
		
		/// <summary>
		/// Plays the sound.
		/// </summary>
		/// <param name='audioClip'>
		/// Audio clip.
		/// </param>
		public void PlaySound(AudioClip audioClip,float volume = 1f){
			// No audio source is created when the sound setting is off or Mute is set.
			if (GetSound()){
				AudioSource source = NGUITools.PlaySound(audioClip,volume);
				source.mute = !IsSoundActive;
			}
		}

		/// <summary>
		/// Gets the sound.
		/// </summary>
		/// <returns>
		/// The sound.
		/// </returns>
		public bool GetSound(){
			return IsSoundActive && !Mute;
		}
	}
}
