using UnityEngine;
using UnityEngine.Audio;
using System.Collections;

namespace SimpleFramework
{
	public class SoundEngine : MonoBehaviour 
	{
		private static SoundEngine _instance =  null;
		protected SoundEngine() {}

		/// <summary>
		/// Global static instance that is found or created when needed.
		/// </summary>
		public static SoundEngine Instance
		{
			get
			{
				if (_instance == null)
				{
					// An existing SoundEngine in the scene is reused before a new one is created.
					_instance = FindObjectOfType(typeof(SoundEngine)) as SoundEngine;
				}
				
				if (_instance == null)
				{
					GameObject container = new GameObject("SoundEngine");				
					_instance = container.AddComponent<SoundEngine>();
				}
				
				return _instance;
			}
		}

		public AudioMixer masterMixer;
		public AudioMixerGroup SFXAudioMixer;
		private AudioSource SFXAudio;

		public AudioMixerGroup BGMAudioMixer;
		private AudioSource BGMAudio1;
		private AudioSource BGMAudio2;
		private string BGMCurrentlyPlayingName;
		private int BGMAudioInUse = 1;
		private bool isPlayingBGM;
		public bool IsPlayingBGM{
			get{
				return isPlayingBGM;
			}
		}

		private float volumeBGM = 1.0f;
		public float VolumeBGM
		{
			get { return volumeBGM; }
			set
			{ 		
				BGMAudio1.volume = value;
				BGMAudio2.volume = value;

				// A fade-in at volume 0 stops its source, so raising the volume resumes music that
				// was asked for and not stopped.
				if(BGMAudioInUse == 1 && value > 0 && isPlayingBGM && !BGMAudio1.isPlaying)
					BGMAudio1.Play();

				if(BGMAudioInUse == 2 && value > 0 && isPlayingBGM && !BGMAudio2.isPlaying)
					BGMAudio2.Play();

				volumeBGM = value;
			}
		}

		private float volumeSFX = 1.0f;
		public float VolumeSFX
		{
			get { return volumeSFX; }
			set
			{ 
				SFXAudio.volume = value;
				volumeSFX = value;
			}
		}

		/// <summary>
		/// When initialized make sure this object stays alive.
		/// </summary>
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
			
			//sfx audio
			SFXAudio = gameObject.AddComponent<AudioSource>();
			SFXAudio.outputAudioMixerGroup = SFXAudioMixer;
			SFXAudio.playOnAwake = false;

			//bgm audio - two bgm audio sources are used so tracks can be looped seamlessly and bgm crossfaded
			BGMAudio1 = gameObject.AddComponent<AudioSource>();
			BGMAudio2 = gameObject.AddComponent<AudioSource>();
			BGMAudio1.loop = true;
			BGMAudio2.loop = true;
			BGMAudio1.playOnAwake = false;
			BGMAudio2.playOnAwake = false;
			BGMAudio1.outputAudioMixerGroup = BGMAudioMixer;
			BGMAudio2.outputAudioMixerGroup = BGMAudioMixer;

			// Saved volumes are set only after the sources exist, because the setters write to
			// them.
			VolumeBGM = GameDataController.Instance.gameData.settings.volumeBGM;
			VolumeSFX = GameDataController.Instance.gameData.settings.volumeSFX;

			Debug.Log("volumeBGM " + volumeBGM);
			Debug.Log("volumeSFX " + volumeSFX);

			ApplySaveData();
		}

		/// <summary>
		/// PlayOneShot a SFX audio clip with the given pitch and relative volume
		/// </summary>
		/// <param name="value">Clip.</param>
		/// <param name="pitch">Pitch.</param>
		/// <param name="volume">Volume relative to the SFX volume.</param>
		public void Play(AudioClip value, float pitch = 1, float volume = 1)
		{
			SFXAudio.outputAudioMixerGroup = SFXAudioMixer;
			SFXAudio.pitch = pitch;
			// The clip's volume is relative to the SFX setting, so 0.5 with the SFX volume at 0.8
			// plays at 0.4.
			SFXAudio.volume = volumeSFX * volume;
			SFXAudio.PlayOneShot(value);
		}

		/// <summary>
		/// Plays a loopable BGM
		/// </summary>
		/// <param name='value'>Clip.</param>
		public void PlayBGM(AudioClip value = null)
		{
			// No clip fades the music out to silence.
			string clipName = value != null ? value.name : null;
			Debug.Log("playbgm " + clipName);

			// Asking for the track that is already playing does nothing, so the music is not
			// restarted.
			if(clipName == BGMCurrentlyPlayingName)
				return;

			// Fades still running would fight the new ones on the same source and never end.
			StopAllCoroutines();

			// The two sources take turns: the new clip goes on the idle one and fades in while the
			// other fades out.
			if(BGMAudioInUse == 1)
			{
				BGMAudio1.volume = 0;
				BGMAudio2.volume = volumeBGM;

				BGMAudioInUse = 2;

				BGMAudio2.clip = value;
				FadeOut(BGMAudio1);
				FadeIn(BGMAudio2);
			}else{
				BGMAudio1.volume = volumeBGM;
				
				BGMAudioInUse = 1;
				
				BGMAudio1.clip = value;
				FadeOut(BGMAudio2);
				FadeIn(BGMAudio1);
			}

			BGMCurrentlyPlayingName = clipName;
			isPlayingBGM = true;
		}

		
		public void FadeIn(AudioSource source)
		{
			StartCoroutine(Fade(source, volumeBGM));
		}
		
		public void FadeOut(AudioSource source)
		{
			StartCoroutine(Fade(source, 0));
		}

		private IEnumerator Fade(AudioSource source, float to)
		{
			if(to > 0)
			{
				source.volume = 0f;
				source.Play();
				// Volume rises by 0.04 per frame, so reaching 1 takes about 25 frames.
				while(source.volume < to)
				{
						source.volume += 0.04f;
						yield return new WaitForEndOfFrame();
				}
			}
			
			if(to == 0)
			{
				while(source.volume > 0f)
				{
						source.volume -= 0.04f;
						yield return new WaitForEndOfFrame();
				}
				// Stop is called only after the volume reaches zero, so the fade-out can be heard.
				source.Stop();
			}
			
			yield return null;
		}
		
		public void StopBGM()
		{
			// Resets to source 1 so the next PlayBGM starts on source 2.
			BGMAudioInUse = 1;
			
			BGMAudio1.volume = 0;
			BGMAudio2.volume = 0;
			
			BGMAudio1.Stop();
			BGMAudio2.Stop();
			BGMCurrentlyPlayingName = null;

            isPlayingBGM = false;
		}

		public void ToggleMasterMute()
		{
			// Flips the master mute, saves it, then applies it to the mixer.
			GameDataController.Instance.gameData.settings.soundMaster = (GameDataController.Instance.gameData.settings.soundMaster)? false : true;
			GameDataController.Instance.Save(true);
			ApplySaveData();
		}

		private void ApplySaveData()
		{
			if(masterMixer != null){
				if(GameDataController.Instance.gameData.settings.soundMaster){
					// 0 dB is full volume and -80 dB is the mixer's silence.
					masterMixer.SetFloat("VolumeMaster", 0);
				}else{
					masterMixer.SetFloat("VolumeMaster", -80);
				}
			}
		}
	}
}
