using UnityEngine;

/// <summary>
/// Plays the table's sounds through its AudioSource, silent while the sound setting is off.
/// The clips are set by the scene.
/// </summary>
public class SoundMgr : MonoBehaviour {

	public static SoundMgr msInstance;

	public AudioClip[] mMaleParse;			//快捷语音，男
	public AudioClip[] mFemaleParse;		//快捷语音，女

	private AudioSource mAudio;

	void Awake()
	{
		msInstance = this;
		mAudio = gameObject.AddComponent<AudioSource>();
	}

	public void PlayParseSound(bool male, int index)
	{
		if(male)
			PlaySound(mMaleParse[index]);
		else
			PlaySound(mFemaleParse[index]);
	}

	public void PlaySound(AudioClip clip)
	{
		if(!GameManager.msSystemData.IsConfigOpen(SystemData.Config.SOUND_CONFIG))
			return;
		mAudio.PlayOneShot(clip);
	}
}
