/*
 * Builds two static lookups from string IDs to audio clips, one for sound effects and one for
 * music, and serves them through static getters so callers need no reference to the component.
 * Awake fills both lookups from the serialized SFXSet lists. In the editor, Update moves any clips
 * dropped into the two staging lists into new SFXSet entries keyed by clip name. Lookups only
 * contain entries that were present when an Awake ran.
 */
using UnityEngine;
using System.Collections.Generic;


[ExecuteInEditMode]
public class AudioContainer : MonoBehaviour {

    public List<AudioClip> d_audioList = new List<AudioClip>();
    public List<SFXSet> list_sfxList = new List<SFXSet>();

    public List<AudioClip> d_musicList = new List<AudioClip>();
    public List<SFXSet> list_musicList = new List<SFXSet>();

    /// <summary>
    /// Static, so every instance shares these maps; an ID already present keeps its first clip.
    /// </summary>
    static Dictionary<string, AudioClip> sfxMaps = new Dictionary<string, AudioClip>();
    static Dictionary<string, AudioClip> musicMaps = new Dictionary<string, AudioClip>();

    void Awake()
    {
        init();
    }

    void init()
    {
 	
        for ( int i = 0; i < list_sfxList.Count; ++i )
        {
            // First ID wins: with two entries sharing one ID, the second is skipped with a warning
            // instead of overwriting it or making Add throw on the repeated key.
            if (!sfxMaps.ContainsKey(list_sfxList[i].ID))
                sfxMaps.Add(list_sfxList[i].ID, list_sfxList[i].audioClip);
            else
                Debug.LogWarning("Doubled SFX : " + list_sfxList[i].ID);

        }

        for ( int i = 0; i < list_musicList.Count; ++i )
        {
            if (!musicMaps.ContainsKey(list_musicList[i].ID))
                musicMaps.Add(list_musicList[i].ID, list_musicList[i].audioClip);
             else
                Debug.LogWarning("Doubled BGM : " + list_musicList[i].ID);
        }

    }

    /// <summary>
    /// 오디오 클립을 반환한다
    /// </summary>
    /// <param name="ID">SFXSet.ID -- audioClip.name ( defaut )</param>
    public static AudioClip getAudioClip(string ID)
    {
        // An unknown ID, including one asked for before any Awake has run, logs a warning and
        // returns null, so callers must handle a null clip.
        if ( !sfxMaps.ContainsKey(ID))
        {
            Debug.LogWarning("No Target SFX:" + ID );
            return null;
        }

        return sfxMaps[ID];
    }
     
    /// <summary>
    /// 배경음 클립을 반환한다
    /// </summary>
    /// <param name="ID">SFXSet.ID _ audioClip.name ( defaut)</param>
    public static AudioClip getMusic(string ID)
    {
        if (!musicMaps.ContainsKey(ID))
        {
            Debug.LogWarning("No Target BGM:" + ID);
            return null;
        }

        return musicMaps[ID];
    }

    [ContextMenu("Reset All Names")]
    void ResetAllNames()
    {
        foreach (SFXSet sfx in list_sfxList )
        {
            // Replaces any hand-edited ID with the clip's name, so an entry with no clip assigned
            // cannot be renamed here.
            sfx.ID = sfx.audioClip.name;
        }

        foreach (SFXSet bgm in list_musicList)
        {
            bgm.ID = bgm.audioClip.name;
        }
    }

    // AudioList에 입력된 sfx, bgm 를 자동으로 sfxList, musicList 에 데이터화 해준다
    [ContextMenu("Input All Audios")]
    void InputAllAudios()
    {
        foreach (AudioClip clip in d_audioList )
        {
            SFXSet sfx = new SFXSet();
            sfx.audioClip = clip;
            sfx.ID = clip.name;
            list_sfxList.Add(sfx);
        }

        // Clearing the staging list stops Update from adding the same clips again on the next
        // frame.
        d_audioList.Clear();

        foreach (AudioClip clip in d_musicList )
        {
            SFXSet bgm = new SFXSet();
            bgm.audioClip = clip;
            bgm.ID = clip.name;
            list_musicList.Add(bgm);

        }


        d_musicList.Clear();
    }

    void Update()
    {
        // ExecuteInEditMode lets this run in the editor, so clips dragged into either staging list
        // are converted without using the context menu.
        if ( ( d_audioList.Count > 0 || d_musicList.Count  > 0 ) )
            InputAllAudios();
    }

}
