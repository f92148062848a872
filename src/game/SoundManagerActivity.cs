/*
 * Plays effects and music through AudioSources it adds to its own GameObject: four effect channels
 * used first-free, and two music channels that crossfade into each other. Awake creates and
 * configures the sources, loads the static clips from Resources, and starts a one-second window
 * during which PlaySound is ignored. PlayMusic tracks its fade coroutines in music_fades together
 * with the fading flags, so a new track can cancel a crossfade still in progress. The singleton is
 * kept across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManagerActivity : Activity
{
	// Attributes
	protected const int channelNumber = 4;
	/// <summary>
	/// Up to this many effects play at once; PlaySound drops a clip when all of them are busy.
	/// </summary>
	public AudioSource[] channels = new AudioSource[channelNumber];
	public AudioSource channelMusic1;
	protected AudioSource channelMusic2;
	protected static SoundManagerActivity _instance;
	/// <summary>
	/// Stays true until one second after Awake; while it is set, PlaySound does nothing.
	/// </summary>
	bool ini_wait = true;
	/// <summary>
	/// Set while fadeInSound or fadeOutSound runs on the matching music channel; PlayMusic reads
	/// them to decide whether to stop running fades.
	/// </summary>
	protected bool fading_channel1 = false, fading_channel2 = false;
	protected List<Coroutine> music_fades = new List<Coroutine>();

	// FX
	public static AudioClip back;
	public static AudioClip button;
	public static AudioClip change_menu;
	public static AudioClip exercise_correct;
	public static AudioClip exercise_wrong;
	public static AudioClip trash;
	public static AudioClip not_used_3;
	public static AudioClip toggle;
	public static AudioClip horn;
	public static AudioClip fire_siren;
	public static AudioClip title;
	public static AudioClip ambience;
	public static AudioClip city_ambience;
	public static AudioClip mission;
	public static AudioClip race;
	public static AudioClip car_crash;
	public static AudioClip quake;
	public static AudioClip money_loss;
	public static AudioClip coin_increase;
	public static AudioClip race_car_ignition;
	public static AudioClip race_lights;
	public static AudioClip rubbish_bag;
	public static AudioClip car_ignition;
	public static AudioClip car_running;
	public static AudioClip slide;
	public static AudioClip hooked;
	public static AudioClip bag;
	public static AudioClip my_turn;
	public static AudioClip cough;
	public static AudioClip positive_action;			//	Acciones Positivas
	public static AudioClip negative_action;			//	Acciones Negativas
	public static AudioClip mission_negative;
	public static AudioClip mission_positive;
	public static AudioClip start;
	public static AudioClip click;
	public static AudioClip tutorial_point;
	public static AudioClip new_building;

	public static SoundManagerActivity getInstance()
	{
		if (_instance == null)
		{
			_instance = new GameObject("SoundManagerActivity").gameObject.AddComponent<SoundManagerActivity>();
			ActivityManager.getInstance().register(_instance);
			moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList(_instance);
			Object.DontDestroyOnLoad(_instance);
		}
		return _instance;
	}

	protected virtual void Awake()
	{
		int i;
		for(i=0 ; i<channelNumber ; i++)
		{
			channels[i] = gameObject.AddComponent<AudioSource>();
			ConfigureChannel(channels[i]);
		}
		channelMusic1 = gameObject.AddComponent<AudioSource>();
		ConfigureChannel(channelMusic1);
		channelMusic2 = gameObject.AddComponent<AudioSource>();
		ConfigureChannel(channelMusic2);

		horn = (AudioClip)Resources.Load("Sound/FX/horn1");
		title = (AudioClip)Resources.Load("Sound/Music/Eternal Hope");
		ambience = (AudioClip)Resources.Load("Sound/Music/Daily Beetle");
		city_ambience = (AudioClip)Resources.Load("Sound/FX/ambience_city");
		mission = (AudioClip)Resources.Load("Sound/Music/Wallpaper");
		race = (AudioClip)Resources.Load("Sound/Music/Eternal Hope");
		car_crash = (AudioClip)Resources.Load("Sound/FX/car_crash");
		hooked = (AudioClip)Resources.Load("Sound/FX/hooked");
		quake = (AudioClip)Resources.Load("Sound/FX/quake");
		money_loss = (AudioClip)Resources.Load("Sound/FX/money_loss");
		bag = (AudioClip)Resources.Load("Sound/FX/bag");
		coin_increase = (AudioClip)Resources.Load("Sound/FX/coin_increase");
		race_car_ignition = (AudioClip)Resources.Load("Sound/FX/race_car_ignition");
		race_lights = (AudioClip)Resources.Load("Sound/FX/race_lights");
		positive_action = (AudioClip)Resources.Load("Sound/FX/positive_action");
		negative_action = (AudioClip)Resources.Load("Sound/FX/negative_action");
		tutorial_point = (AudioClip)Resources.Load("Sound/FX/tutorial_point");
		new_building = (AudioClip)Resources.Load("Sound/FX/new_building");
		rubbish_bag = (AudioClip)Resources.Load("Sound/FX/rubbish_bag");
		fire_siren = (AudioClip)Resources.Load("Sound/FX/fire_siren");
		car_ignition = (AudioClip)Resources.Load("Sound/FX/car_ignition");
		car_running = (AudioClip)Resources.Load("Sound/FX/car_running");
		mission_negative = (AudioClip)Resources.Load("Sound/FX/mission_negative");
		mission_positive = (AudioClip)Resources.Load("Sound/FX/mission_positive");
		slide = (AudioClip)Resources.Load("Sound/FX/slide");
		start = (AudioClip)Resources.Load("Sound/FX/start");
		click = (AudioClip)Resources.Load("Sound/FX/click");
		cough = (AudioClip)Resources.Load("Sound/FX/cough");
		my_turn = (AudioClip)Resources.Load("Sound/FX/turn");

		StartCoroutine(endIniWait());
	}

	IEnumerator endIniWait()
	{
		yield return new WaitForSeconds(1f);
		ini_wait = false;
	}

	/// <summary>
	/// Returns false when Activity's own init check fails, and only otherwise marks the activity
	/// OPENED; finish does the same for CLOSED.
	/// </summary>
	public override bool init()
	{
		if (!base.init())
		{
			return false;
		}
		
		setState = State.OPENED;
		return true;
	}
	
	public override bool finish()
	{
		if (!base.finish())
		{
			return false;
		}
		
		setState = State.CLOSED;
		return true;
	}

	/// <summary>
	/// Waits for the delay, then takes the first channel that is not playing. If all four are busy,
	/// the clip is not played.
	/// </summary>
	protected IEnumerator PlaySoundCoroutine(AudioClip audioClip, float delay = 0f, bool loop = false, float volume = 1f)
	{
		yield return new WaitForSeconds(delay);

		int i;
		for(i = 0; i < channelNumber; i++)
		{
			if (!channels[i].isPlaying)
			{
				channels[i].volume = volume;
				channels[i].clip = audioClip;
				channels[i].loop = loop;
				channels[i].Play();
				break;
			}
		}
	}

	protected IEnumerator PlayMusicCoroutine(AudioClip audioClip, float delay = 0f, bool loop = false, float volume = 1f)
	{
		yield return new WaitForSeconds(delay);

		// Stops any fade still running so two fades do not change the same channel's volume at
		// once; a stopped fade leaves the volume where it was. music_fades holds only fades
		// started here, not those started by StopMusic or StartSoundFadeOut.
		if (fading_channel1 || fading_channel2)
		{
			foreach (Coroutine fade in music_fades)
				StopCoroutine(fade);
			fading_channel1 = fading_channel2 = false;
		}
		music_fades.Clear();

		// If channel 1 is idle, the new track goes there and channel 2 fades out. Otherwise
		// channel 2 takes it and channel 1 fades out, so the two channels alternate.
		if (!channelMusic1.isPlaying)
		{
			channelMusic1.clip = audioClip;
			channelMusic1.loop = loop;
			music_fades.Add(StartCoroutine(fadeInSound(channelMusic1, volume)));
			if (channelMusic2.isPlaying)
			{
				music_fades.Add(StartCoroutine(fadeOutSound(channelMusic2, channelMusic2.volume)));
			}
		}
		else
		{
			channelMusic2.clip = audioClip;
			channelMusic2.loop = loop;
			music_fades.Add(StartCoroutine(fadeInSound(channelMusic2, volume)));
			if (channelMusic1.isPlaying)
			{
				music_fades.Add(StartCoroutine(fadeOutSound(channelMusic1, channelMusic1.volume)));
			}
		}
	}

	/// <summary>
	/// Sets linear rolloff with a minimum distance of 500 units; Awake applies this to every
	/// channel.
	/// </summary>
	protected void ConfigureChannel(AudioSource source)
	{
		// 3D configuration
		source.rolloffMode = AudioRolloffMode.Linear;
		source.minDistance = 500f;
	}

	public void PlaySound(AudioClip audioClip, float delay = 0f, bool loop = false, float volume = 1f)
	{
		if (!ini_wait)
		{
			StartCoroutine(PlaySoundCoroutine(audioClip, delay, loop, volume));
		}
	}

	/// <summary>
	/// With stopOnlyFirst, only the lowest-numbered matching channel stops; otherwise every channel
	/// playing the clip stops.
	/// </summary>
	public void StopSound(AudioClip audioClip, bool stopOnlyFirst = true)
	{
		int i;
		for(i=0 ; i<channelNumber ; i++)
		{
			if (channels[i].isPlaying && (channels[i].clip == audioClip))
			{
				channels[i].Stop();
				if (stopOnlyFirst)
				{
					break;
				}
			}
		}
	}
	
	public void PlayMusic(AudioClip audioClip, float delay = 0f, bool loop = false, float volume = 1f)
	{
		StartCoroutine(PlayMusicCoroutine(audioClip, delay, loop, volume));
	}

	/// <summary>
	/// Only the first music channel found playing the clip is stopped or faded.
	/// </summary>
	public void StopMusic(AudioClip audioClip, bool fadeOut = false)
	{
		if (channelMusic1.isPlaying && (channelMusic1.clip == audioClip))
		{
			if(fadeOut)
			{
				StartCoroutine(fadeOutSound(channelMusic1, channelMusic1.volume));
			}
			else
			{
				channelMusic1.Stop();
			}
		}
		else if (channelMusic2.isPlaying && (channelMusic2.clip == audioClip))
		{
			if(fadeOut)
			{
				StartCoroutine(fadeOutSound(channelMusic2, channelMusic2.volume));
			}
			else
			{
				channelMusic2.Stop();
			}
		}
	}

	public bool IsPlayingMusic(AudioClip audioClip)
	{
		if (channelMusic1.isPlaying && (channelMusic1.clip == audioClip))
		{
			return true;
		}
		if (channelMusic2.isPlaying && (channelMusic2.clip == audioClip))
		{
			return true;
		}
		return false;
	}

	public bool IsPlayingSound(AudioClip audioClip)
	{
		int i;
		for(i=0 ; i<channelNumber ; i++)
		{
			if (channels[i].isPlaying && (channels[i].clip == audioClip))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The loop does not break, so the last matching channel is the one that fades.
	/// </summary>
	public void StartSoundFadeOut(AudioClip clip)
	{
		AudioSource source = null;
		int i;
		for(i=0 ; i<channelNumber ; i++)
		{
			if (channels[i].isPlaying && (channels[i].clip == clip))
			{
				source = channels[i];
			}
		}
		
		if (source != null)
		{
			StartCoroutine(fadeOutSound(source, source.volume));
		}
	}

	/// <summary>
	/// Lowers the volume by 1.5 per second, one step per frame, then stops the channel; from volume
	/// 1 this takes about 0.67 s. The fading flag is set only when the channel is one of the music
	/// channels.
	/// </summary>
	public IEnumerator fadeOutSound(AudioSource channel, float startVolume = 1f)
	{
		if (channel == channelMusic1)
		{
			fading_channel1 = true;
		}
		else if (channel == channelMusic2)
		{
			fading_channel2 = true;
		}

		channel.volume = startVolume;
		while (channel.volume > 0f)
		{
			channel.volume -= Time.deltaTime * 1.5f;
			if (channel.volume<=0f)
			{
				channel.volume=0f;
			}
			yield return new WaitForEndOfFrame();
		}
		channel.Stop();

		if (channel == channelMusic1)
		{
			fading_channel1 = false;
		}
		else if (channel == channelMusic2)
		{
			fading_channel2 = false;
		}
	}

	/// <summary>
	/// Starts the channel at volume 0 and raises it by 1 per second up to endVolume, so reaching 1
	/// takes about one second and reaching 0.5 about half that. The clip must be set before this
	/// runs.
	/// </summary>
	IEnumerator fadeInSound(AudioSource channel, float endVolume = 1f)
	{
		if (channel == channelMusic1)
		{
			fading_channel1 = true;
		}
		else if (channel == channelMusic2)
		{
			fading_channel2 = true;
		}

		channel.volume = 0f;
		channel.Play();
		while (channel.volume < endVolume)
		{
			channel.volume += Time.deltaTime;
			if (channel.volume>=endVolume)
			{
				channel.volume=endVolume;
			}
			yield return new WaitForEndOfFrame();
		}

		if (channel == channelMusic1)
		{
			fading_channel1 = false;
		}
		else if (channel == channelMusic2)
		{
			fading_channel2 = false;
		}
	}

	/// <summary>
	/// Sets the global listener volume, so it silences music and effects alike, along with any
	/// other audio in the scene.
	/// </summary>
	public void Mute(bool mute)
	{
		if (mute)
		{
			AudioListener.volume = 0;
		}
		else
		{
			AudioListener.volume = 1;
		}
	}

	/// <summary>
	/// Stops only the effect channels; StopAllMusic handles the two music channels.
	/// </summary>
	public void StopAllSounds()
	{
		int i;
		for(i=0 ; i<channelNumber ; i++)
		{
			channels[i].Stop();
		}
	}

	public void StopAllMusic()
	{
		channelMusic1.Stop();
		channelMusic2.Stop();
	}
}
