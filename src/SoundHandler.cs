/*
 * Plays one-shot sound effects and looping background music, loaded by number or name from the
 * Sound folder under Resources. Effects go through a static pool of AudioSource components on the
 * handler's object. Play reuses the first idle source or adds a new one, and the one-argument int
 * and string overloads then destroy every idle source. Before anything plays, CheckSoundData drops
 * a request if the same sound started less than 0.1 seconds ago. Awake must run first, since it
 * sets the singleton, the music source and the object that sources are added to. The named
 * wrappers at the end fix each effect's name and volume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundHandler : MonoBehaviour
{
    /// <summary>
    /// Play3D calls into this instance to time its cleanup, so a SoundHandler must have woken
    /// before Play3D is used.
    /// </summary>
    [HideInInspector]
    public static SoundHandler instance;
    /// <summary>
    /// Pool of effect sources shared by every Play overload and by Play3D, which adds sources
    /// living on other objects too.
    /// </summary>
    public static List<AudioSource> audioSource = new List<AudioSource>();
    /// <summary>
    /// Last start time per sound name, read by CheckSoundData to drop repeats within 0.1 seconds.
    /// </summary>
    public static List<SoundData> soundDatas = new List<SoundData>();
    /// <summary>
    /// Holds the most recently added pooled source.
    /// </summary>
    public static AudioSource sound;
    public static AudioSource backgourdMusic;
    public AudioSource audioBgm;
    /// <summary>
    /// Object that new pooled effect sources are attached to.
    /// </summary>
    public static GameObject soundGameObject;

	public void ReleaseStaticVariable()
	{
		// Starts a fresh empty pool; sources already on the object are no longer tracked by it.
		audioSource = new List<AudioSource>();
	}

    //--------------------------------------------------------------
    void Awake()
    {
        if (instance != null) //確保Instance只唯一存在
        {
            // Destroy takes the whole duplicate object, so any other components on it go as well.
            Destroy(gameObject); //刪除多餘的SoundHandler
        }
        else
        {
            instance = this;
            backgourdMusic = audioBgm;

            soundGameObject = this.gameObject;

			Application.targetFrameRate = 60; // 設置為60 FPS
        }
    }

    //--------------------------
    //主要音效處理
    //--------------------------
    private static AudioClip GetAudioClip(int in_id)
    {
        // Loads Resources/Sound/<id>; for example id 5000 loads Sound/5000, and a missing clip
        // gives null.
        AudioClip audioclip = (AudioClip)Resources.Load<AudioClip>("Sound/" + in_id);
        return audioclip;
    }

    private static AudioClip GetAudioClip(string in_name)
    {
        AudioClip audioclip = (AudioClip)Resources.Load<AudioClip>("Sound/" + in_name);
        return audioclip;
    }

    public static void Play(int in_id)
    {
		// Effects are skipped entirely when the local sound setting is off.
		if(GameData.localSound)
		{
			AudioClip audioclip = GetAudioClip(in_id);
			
			// CheckSoundData is evaluated only when a clip was found, so a missing clip never
			// records a start time.
			if (audioclip != null && CheckSoundData(in_id))
			{
				bool temp = false;
				int index = -1;
				
				// Finds the first source that exists and is idle; null entries are skipped here
				// and removed by the sweep below.
				for (int i = 0; i < audioSource.Count; i++)
				{
					if (audioSource[i] != null && !audioSource[i].isPlaying)
					{
						temp = true;
						index = i;
						break;
					}
				}
				
				if (temp)
				{
					audioSource[index].clip = audioclip;
					audioSource[index].volume = 1f;
					audioSource[index].Play();
				}
				else
				{
					// No idle source exists, so the pool grows by one component on the handler's
					// object.
					sound = soundGameObject.AddComponent<AudioSource>() as AudioSource;
					audioSource.Add(sound);
					sound.clip = audioclip;
					sound.volume = 1f;
					sound.Play();
				}
				
				// Sweeps backwards so RemoveAt doesn't shift unvisited entries. The source just
				// started is playing and survives. Example: with pool [A playing, B idle, C idle],
				// the request reuses B, and the sweep removes only C.
				for (int i = audioSource.Count - 1; i >= 0; i--)
				{
					if (audioSource[i] == null || !audioSource[i].isPlaying)
					{
						Destroy(audioSource[i]);
						audioSource.RemoveAt(i);
					}
				}
			}
		}
    }

    /// <summary>
    /// Works like Play(int) but with a given volume, and it has no sweep, so idle sources stay in
    /// the pool for reuse.
    /// </summary>
    public static void Play(int in_id, float in_volume)
    {
		if(GameData.localSound)
		{
			AudioClip audioclip = GetAudioClip(in_id);
			
			if (audioclip != null && CheckSoundData(in_id))
			{
				bool temp = false;
				int index = -1;
				
				for (int i = 0; i < audioSource.Count; i++)
				{
					if (audioSource[i] != null && !audioSource[i].isPlaying)
					{
						temp = true;
						index = i;
						break;
					}
				}
				
				if (temp)
				{
					audioSource[index].clip = audioclip;
					audioSource[index].volume = in_volume;
					audioSource[index].Play();
				}
				else
				{
					sound = soundGameObject.AddComponent<AudioSource>() as AudioSource;
					audioSource.Add(sound);
					sound.clip = audioclip;
					sound.volume = in_volume;
					sound.Play();
				}
			}
		}
    }

    /// <summary>
    /// Name-based twin of Play(int): it loads Sound/&lt;name&gt; and throttles repeats on the name.
    /// </summary>
    public static void Play(string in_name)
    {
		if(GameData.localSound)
		{
			AudioClip audioclip = GetAudioClip(in_name);
			
			if (audioclip != null && CheckSoundData(in_name))
			{
				bool temp = false;
				int index = -1;
				
				for (int i = 0; i < audioSource.Count; i++)
				{
					if (audioSource[i] != null && !audioSource[i].isPlaying)
					{
						temp = true;
						index = i;
						break;
					}
				}
				
				if (temp)
				{
					audioSource[index].clip = audioclip;
					audioSource[index].volume = 1f;
					audioSource[index].Play();
				}
				else
				{
					sound = soundGameObject.AddComponent<AudioSource>() as AudioSource;
					audioSource.Add(sound);
					sound.clip = audioclip;
					sound.volume = 1f;
					sound.Play();
				}

				for (int i = audioSource.Count - 1; i >= 0; i--)
				{					
					if (audioSource[i] == null || !audioSource[i].isPlaying)
					{
						Destroy(audioSource[i]);
						audioSource.RemoveAt(i);
					}
				}
			}
		}
    }

    /// <summary>
    /// Name-based with a volume; like Play(int, float), it leaves idle sources in the pool.
    /// </summary>
    public static void Play(string in_name, float in_volume)
    {
		if(GameData.localSound)
		{
			AudioClip audioclip = GetAudioClip(in_name);
			
			if (audioclip != null && CheckSoundData(in_name))
			{
				bool temp = false;
				int index = -1;
				
				for (int i = 0; i < audioSource.Count; i++)
				{
					if (audioSource[i] != null && !audioSource[i].isPlaying)
					{
						temp = true;
						index = i;
						break;
					}
				}
				
				if (temp)
				{
					audioSource[index].clip = audioclip;
					audioSource[index].volume = in_volume;
					audioSource[index].Play();
				}
				else
				{
					sound = soundGameObject.AddComponent<AudioSource>() as AudioSource;
					audioSource.Add(sound);
					sound.clip = audioclip;
					sound.volume = in_volume;
					sound.Play();
				}
			}
		}
    }

    //--------------------------------------------------------------
    //背景音效處理
    //--------------------------------------------------------------

    public static void PlayBackgroundMusic(int in_id)
    {
		// Music is gated by the music setting, not the sound setting.
		if(GameData.localMusic)
		{
			AudioClip audioclip = GetAudioClip(in_id);
	        // This overload skips the repeat check and keeps whatever volume the music source
	        // already has.
	        if (audioclip != null)
	        {
	            backgourdMusic.clip = audioclip;
	            backgourdMusic.loop = true;
	            backgourdMusic.Play();
	        }
		}
    }

    public static void PlayBackgroundMusic(int in_id, float in_volume)
    {
		if(GameData.localMusic)
		{
			AudioClip audioclip = GetAudioClip(in_id);
	        // This overload goes through CheckSoundData, so a repeat of the same number within 0.1
	        // seconds is ignored, and the number shares its record with an effect of the same
	        // number.
	        if (audioclip != null && CheckSoundData(in_id))
	        {
	            backgourdMusic.clip = audioclip;
				backgourdMusic.volume = in_volume;
	            backgourdMusic.loop = true;
	            backgourdMusic.Play();
	        }
		}
    }

	/// <summary>
	/// Uses the same backwards sweep as Play: idle or null pooled sources are destroyed and playing
	/// ones are kept.
	/// </summary>
	public static void DeleteAudioSource()
	{
		for (int i = audioSource.Count - 1; i >= 0; i--)
		{					
			if (audioSource[i] == null || !audioSource[i].isPlaying)
			{
				Destroy(audioSource[i]);
				audioSource.RemoveAt(i);
			}
		}
	}

    public static void StopBackgroundMusic()
    {
        // Stops playback and leaves the clip assigned to the music source.
        backgourdMusic.Stop();
    }

    //----------------------
    //Special sound
    //----------------------
    public static void Play3D(int in_id, GameObject _3dObject)
    {

        // Ignores the sound setting and always creates a new source on the given object, with
        // linear falloff to 200 units. The source joins the pool and is removed by a coroutine
        // once the clip's length has passed.
        AudioSource sound = null;
        AudioClip audioclip = GetAudioClip(in_id);

        if (audioclip != null && CheckSoundData(in_id))
        {
			sound = _3dObject.AddComponent<AudioSource>() as AudioSource;
			audioSource.Add(sound);
			sound.clip = audioclip;
			sound.volume = 1f;
			sound.rolloffMode = AudioRolloffMode.Linear;
			sound.maxDistance = 200;
			sound.Play();

			// Routed through the instance because a static method cannot start a coroutine.
			instance.RemoveSound(audioclip, sound);
        }
    }

	void RemoveSound(AudioClip _clip, AudioSource _source)
	{
		StartCoroutine(RemoveSoundIE(_clip, _source));
	}

	IEnumerator RemoveSoundIE(AudioClip _clip, AudioSource _source)
	{
		// WaitForSeconds uses scaled time, so the removal follows the clip's length as affected by
		// the time scale.
		yield return new WaitForSeconds(_clip.length);

		audioSource.Remove(_source);
		Destroy(_source);
	}

	//----------------------------------------------------------

    [Serializable]
    public class SoundData
    {
        public int soundId;
        public string soundName;
        public float time; //The time of sound start           
    }

    /// <summary>
    /// Returns false if this sound started less than 0.1 seconds ago; otherwise it records now as
    /// the start and returns true. While scanning, it also removes other sounds' entries older than
    /// 0.1 seconds. Example: with sound 12 last started at 5.00, a call at 5.05 gives false, and a
    /// call at 5.10 gives true and stores 5.10.
    /// </summary>
    public static bool CheckSoundData(int in_soundId)
    {
        bool result = true;
        SoundData currentSoundData = null;

		for (int i = 0; i < soundDatas.Count; i++)
        {
			if(soundDatas[i].soundName == in_soundId.ToString())
            {
				currentSoundData = soundDatas[i];
            }
			else if(soundDatas[i].soundName != in_soundId.ToString())
            {
				if(Time.time - soundDatas[i].time > 0.1f)
				{
					soundDatas.RemoveAt(i);
					// Steps back so the entry shifted into slot i is still checked.
					i--;
				}
            }
        }

        if (currentSoundData != null)
        {
			if(Time.time - currentSoundData.time >= 0.1f)
			{
				result = true;
				currentSoundData.time = Time.time;
			}
			else if(Time.time - currentSoundData.time < 0.1f)
			{
				result = false;
			}
        }
        else
        {
			// The first request for a sound always plays and starts its record.
			result = true;
            SoundData sd = new SoundData();
			sd.soundName = in_soundId.ToString();
            sd.time = Time.time;
            soundDatas.Add(sd);
        }

        return result;
    }

	/// <summary>
	/// String twin of the int overload; an int id and a name made of the same digits share one
	/// entry.
	/// </summary>
	public static bool CheckSoundData(string in_name)
	{
		bool result = true;
		SoundData currentSoundData = null;
		
		for (int i = 0; i < soundDatas.Count; i++)
		{
			if(soundDatas[i].soundName == in_name)
			{
				currentSoundData = soundDatas[i];
			}
			else if(soundDatas[i].soundName != in_name)
			{
				if(Time.time - soundDatas[i].time > 0.1f)
				{
					soundDatas.RemoveAt(i);
					i--;
				}
			}
		}
		
		if (currentSoundData != null)
		{
			if(Time.time - currentSoundData.time >= 0.1f)
			{
				result = true;
				currentSoundData.time = Time.time;
			}
			else if(Time.time - currentSoundData.time < 0.1f)
			{
				result = false;
			}
		}
		else
		{
			result = true;
			SoundData sd = new SoundData();
			sd.soundName = in_name;
			sd.time = Time.time;
			soundDatas.Add(sd);
		}
		
		return result;
	}

	//-----------------------------------------------------------------------
	//遊戲主要使用音效
	//-----------------------------------------------------------------------
	public static void CoverBackgroundMusic()
	{
		// Background tracks are numbered clips; this one loads Sound/5000 at volume 0.6.
		PlayBackgroundMusic(5000, 0.6f);
	}

	public static void CityBackgroundMusic()
	{
		PlayBackgroundMusic(10000, 0.3f);
	}

	public static void BossStageBackgroundMusic()
	{
		PlayBackgroundMusic(20000, 0.3f);
	}

	public static void TowerBackgroundMusic()
	{
		// Uses the one-argument overload, so no repeat check applies and the current music volume
		// stays.
		PlayBackgroundMusic(30000);
	}


	public static void BuildTowerSound()
	{
		Play("BuildTower");
	}

	public static void FireworkSound()
	{
		Play("Firework");
	}

	public static void VictorySound()
	{
		Play("Victory");
	}

	public static void LoseSound()
	{
		Play("Lose");
	}

	public static void DyingSound()
	{
		Play("Dying");
	}

	/// <summary>
	/// Types 0 to 3 map to GunFire_0 to GunFire_3 at volume 0.3; any other type plays nothing.
	/// </summary>
	public static void GunFireSound(int in_gunType)
	{
		switch(in_gunType)
		{
		case 0:
			Play("GunFire_0", 0.3f);
			break;
		case 1:
			Play("GunFire_1", 0.3f);
			break;
		case 2:
			Play("GunFire_2", 0.3f);
			break;
		case 3:
			Play("GunFire_3", 0.3f);
			break;
		default:
			break;
		}
	}

	public static void PopupMessageSound()
	{
		Play("PopupMessage2", 0.3f);
	}

	public static void PunchMessageSound()
	{
		Play("PopupMessage");
	}

	public static void DropCoinSound()
	{
		Play("DropCoin", 0.1f);
	}

	public static void GetCoinSound()
	{
		Play("GetCoin", 0.3f);
	}

	public static void DropDiamondSound()
	{
		Play("DropDiamond");
	}

	public static void GetDiamondSound()
	{
		Play("GetDiamond", 0.3f);
	}

	public static void LevelUpSound()
	{
		Play("LevelUp");
	}

	public static void NoticeMessageSound()
	{
		Play("NoticeMessage");
	}

	public static void CarStartSound()
	{
		Play("CarStart", 0.2f);
	}

	public static void CarIngSound()
	{
		Play("CarIng");
	}

	public static void CarEndSound()
	{
		Play("CarEnd", 0.5f);
	}

	public static void PoliceComingSound()
	{
		Play("PoliceComing", 0.4f);
	}

	public static void BossChangeToSecondStageSound()
	{
		// The two names are different, so both pass the repeat check and play together on separate
		// sources.
		Play("BossChangeToSecondStage");
		Play("BossChangeToSecondStage_Lighting");
	}

	public static void ReloadingSound()
	{
		Play("Reloading", 0.6f);
	}

	public static void CollectItemSound()
	{
		Play("CollectItem");
	}

	public static void SelectButtonSound()
	{
		Play("SelectButton", 1.5f);
	}

	public static void CloseButtonSound()
	{
		Play("CloseButton", 1.5f);
	}


	public static void SmallSuccessSound()
	{
		Play("SmallSuccess", 0.5f);
	}

	public static void BigSuccessSound()
	{
		Play("BigSuccess", 0.2f);
	}

	public static void SpinWheelingSound()
	{
		Play("SpinWheeling");
	}

	public static void EquipSound()
	{
		Play("Equip");
	}

	public static void PvpLoseSound()
	{
		Play("PvpLose");
	}

	public static void PvpWinSound()
	{
		Play("PvpWin", 0.6f);
	}

	public static void OpenTreasureBoxSound()
	{
		Play("OpenTreasureBox");
	}

	public static void SelectTreasureBoxSound()
	{
		Play("SelectTreasureBox");
	}

	public static void DrinkPotionSound()
	{
		Play("DrinkPotion", 2.0f);
	}

	public static void PoliceVoiceSound()
	{
		// Random.Range with ints excludes the upper bound, so this picks PoliceVoice_0 to
		// PoliceVoice_6.
		Play("PoliceVoice_" + UnityEngine.Random.Range(0, 7), 1.5f);
	}

	public static void PlayerVoiceSound()
	{
		// Picks PlayerVoice_0 to PlayerVoice_22.
		Play("PlayerVoice_" + UnityEngine.Random.Range(0, 23), 1.0f);
	}

	public static void PlayerVoiceSoEasySound()
	{
		// Fixed pick from the same voice set that PlayerVoiceSound draws from.
		Play("PlayerVoice_18", 1.0f);
	}

	public static void BrokenGlassSound()
	{
		Play("BrokenGlass", 1.5f);
	}

	public static void MsgDialogSound()
	{
		Play("MsgDialog", 1.2f);
	}

	public static void UIBigLevelUpButton()
	{
		Play("UI_bigLevelUpButton");
	}

	public static void UISmallLevelUpButton()
	{
		Play("UI_smallLevelUpButton");
	}
}
