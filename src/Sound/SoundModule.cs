/*
 * Plays game audio through two shared AudioSource objects, one for effects and one for background
 * music. Initialize must run first, since the other methods use those sources and the containers
 * it allocates. Effect clips come from GetClip, which keeps a bounded list of path and clip pairs
 * and loads misses through ACFactoryMethod. A looping effect gets its own child AudioSource,
 * grouped in _dicLoopSounds under an owner's hash. Update destroys loopers past their end time,
 * Stop with a path removes one early, and Release destroys them all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using NBase.NFileCache;
using NBase.NFileCache.NFeature;
using NBase.NObject;
using NBase.NProcess.NPerform;
using NGameProcess.NLogo.NFunction;
using NGameObject.NResource.NMonoBehaviour.NDownload;
using ClientLogic.NXml;

namespace Sound
{
/// <summary>
/// 사운드 모듈.
/// </summary>
public class SoundModule : SingletonClass<SoundModule>
{	
//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
// 내부 클래스
	public class ItemPair
	{
		/// <summary>
		/// Compared with Equals in GetClip, so cache lookups are exact and case sensitive.
		/// </summary>
		public string		_path;
		public AudioClip	_clip;
	}
	
	public class Looper
	{
		/// <summary>
		/// Lives on its own GameObject parented under the effect source, and destroying that object
		/// is what ends the loop.
		/// </summary>
		public AudioSource	_source;
		public float		_durationTime;	
		public float		_startTime;
		/// <summary>
		/// Absolute Time.time in seconds after which Update destroys the source, e.g. a loop
		/// started at 10.0 with duration 3 ends at 13.0.
		/// </summary>
		public float		_endTime;
        public string       _path;
	}
//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
// 맴버 변수
	/// <summary>
	/// The capacity.
	/// </summary>
	private int					_capacity;
	
	/// <summary>
	/// _effectObject
	/// </summary>
	/// 
	private AudioSource effectObject;
	private AudioSource bgmObject;	
	
	/// <summary>
	/// 사운드 관리 리스트
	/// </summary>
	private List<ItemPair>						_listPriorityClips;
	
	/// <summary>
	/// 반복 사운드 리스트.
	/// </summary>
	/// <remarks> 키는 식별값, 밸류는 컴포넌튼 핸들. </remarks>
	private Dictionary<int, List<Looper>>		_dicLoopSounds;
//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
// 프로퍼티
	public int Capacity
	{
		get { return _capacity; }
		// A value of 0 makes GetClip load every clip without caching.
		set { _capacity = value; }
	}
	
	public ItemPair[] DebugList
	{
		get
		{
			if (null == _listPriorityClips)
				return null;
			
			// Returns a copy, so callers cannot reorder or change the cache through it.
			return _listPriorityClips.ToArray();
		}
	}
	
	public AudioSource BGMAudio
	{
		get { return bgmObject; }
	}
//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
// 함수
	/// <summary>
	/// Initialize.
	/// </summary>
	/// <param name="capacity">Capacity.</param>	
	public void Initialize(int capacity = 20)
	{
        Option.OptionApply();

        // 로컬 서비스 설정 파일 테이블 인식
        Table optionLocalTable = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");

        // 기본 설정값  읽어오기
        float defaultVolume_BGM = (float.Parse(NBase.NFileCache.NFunction.Config.GetCell(optionLocalTable, "Default_Option_0"))) * 25 / 100;
        // Stored option values are scaled by 25/100, e.g. a cell of "2" gives volume 0.5 and "4"
        // gives 1.0; float.Parse throws if the cell is not a number.
        float defaultVolume_Effect = (float.Parse(NBase.NFileCache.NFunction.Config.GetCell(optionLocalTable, "Default_Option_1"))) * 25 / 100;


		// The null checks let Initialize run again without recreating sources, and on a repeat
		// call only the capacity changes, not the volumes.
		if (null == effectObject)
		{
			GameObject obj = new GameObject(string.Format("{0}(Effect)", typeof(SoundModule)));
			effectObject	= obj.AddComponent<AudioSource>();
			effectObject.volume    = defaultVolume_Effect;
		}
		
		if (null == bgmObject)
		{
			GameObject obj = new GameObject(string.Format("{0}(BGM)", typeof(SoundModule)));
			bgmObject		= obj.AddComponent<AudioSource>();
            bgmObject.volume       = defaultVolume_BGM;
		}
		
		if (null == _listPriorityClips)
		{
			_listPriorityClips = new List<ItemPair>(capacity);
		}
		
		if (null == _dicLoopSounds)
		{
			_dicLoopSounds = new Dictionary<int, List<Looper>>();
		}
		
		_capacity = capacity;
	}
	
	/// <summary>
	/// Release.
	/// </summary>
	public void Release()
	{
		// Every looping source is destroyed through its GameObject, and both containers are only
		// emptied, so the module stays usable without another Initialize.
		foreach (KeyValuePair<int, List<Looper>> iter in _dicLoopSounds)
		{
			foreach (Looper l in iter.Value)
			{
				UnityEngine.Object.Destroy(l._source.gameObject);
			}
		}
		
		_dicLoopSounds.Clear();
		_listPriorityClips.Clear();
	}
	
	/// <summary>
	/// Sets the BGM volume.
	/// </summary>
	/// <param name="volume">Volume(0.0 ~ 1.0).</param>
	public void SetBGMVolume(float volume)
	{
		bgmObject.volume = volume;
	}
	
	/// <summary>
	/// Sets the effect volume.
	/// </summary>
	/// <param name="volume">Volume(0.0 ~ 1.0).</param>
	public void SetEffectVolume(float volume)
	{
		effectObject.volume = volume;
	}
	
	/// <summary>
	/// 업데이트
	/// </summary>
	public void Update()
	{
		// Guards against Update running before Initialize has created the container.
		if (null == _dicLoopSounds)
		{
			return;
		}
		
		// Emptied owner keys are collected and removed after the loop, because removing from the
		// dictionary while enumerating it would invalidate the enumerator.
		List<int> emptyKeys = new List<int>();
		
		// 반복 사운드 갱신
		Dictionary<int, List<Looper>>.Enumerator dicEnumerator = _dicLoopSounds.GetEnumerator();
		while (_dicLoopSounds.Count != 0 && dicEnumerator.MoveNext())
		{
			for (int i = 0; i < dicEnumerator.Current.Value.Count; ++i)
			{
				Looper looper = dicEnumerator.Current.Value[i];
				
				// 루프 시간이 지났으면
				if (Time.time > looper._endTime)
				{
					// 소스 제거
					UnityEngine.Object.Destroy(looper._source.gameObject);
					
					// 리스트 아웃
					dicEnumerator.Current.Value.Remove(looper);
				}
			}
			
			
			if (0 == dicEnumerator.Current.Value.Count)
			{
				emptyKeys.Add(dicEnumerator.Current.Key);
			}
		}
		
		foreach (int key in emptyKeys)
		{
			_dicLoopSounds.Remove(key);
		}
	}
	
	/// <summary>
	/// Play the specified path.
	/// </summary>
	/// <param name="path">Path.</param>
	public bool Play(string path)
	{
		// Returns true only when GetClip finds or loads a clip, which is then played once on the
		// shared effect source.
		if (path.Equals(string.Empty))
			return false;
		
		AudioClip clip = GetClip(path);
		if (null != clip)
		{
			effectObject.PlayOneShot(clip);
			return true;
		}
		
		return false;
	}
	
	// 사운드 기간 사운드 play
    public bool Play(string path, bool isLoop, float durationTime, float delay = 0, UnityEngine.Object Owner = null)
    {
        if (path.Equals(string.Empty))
            return false;

        AudioClip clip = GetClip(path);
        if (null == clip)
            return false;

        // 루프가 아니면 원샷.
        if (false == isLoop)
        {
            // Non-looping requests ignore durationTime, delay and Owner entirely.
            effectObject.PlayOneShot(clip);
            return true;
        }

        // 오리지널 리소스와 관련된 핸들
        GameObject obj = null;
        AudioSource source = null;

        try
        {


            obj = new GameObject(string.Format("{0}.LoopingObject.{1}.{2}", ToString(), path, durationTime));
            source = obj.AddComponent<AudioSource>();
            // Parenting under the effect object groups loopers in the hierarchy; each still plays
            // through its own source.
            obj.transform.parent = effectObject.transform;

            source.loop = true;
            source.clip = clip;

            // A delay of 0 starts at once, and any other value waits that many seconds via
            // PlayDelayed.
            if (0 == delay)
                source.Play();
            else
                source.PlayDelayed(delay);

            // Without an Owner every loop shares key 0, so Stop without an Owner searches that
            // same group.
            int ownerId = 0;
            if (null != Owner)
                ownerId = Owner.GetHashCode();


            // 반복 사운드 관리 리스트 컨테이너 생성
            if (0 == durationTime)
                durationTime = 1.0f;

            if (false == _dicLoopSounds.ContainsKey(ownerId))
                _dicLoopSounds.Add(ownerId, new List<Looper>());

            Looper looper = new Looper();
            looper._source = source;
            looper._path = path;
            looper._durationTime = durationTime;
            // The end time counts from this call, not from the delayed start, e.g. delay 2 and
            // duration 3 end 3 seconds after the call, about 1 second after sound begins; a
            // duration of 0 was raised to 1 above.
            looper._endTime = Time.time + durationTime;

            // 반복 사운드 추가
            _dicLoopSounds[ownerId].Add(looper);
        }
        catch (System.Exception e)
        {
            Crittercism.LogHandledException(e);
            // Any exception while building the looper is logged and reported as false.
            return false;
        }
        return true;
    }


	public bool PlayBuildInBGM(string path, bool loop = true)
	{
		// An empty path stops the current music and returns false.
		if (path.Equals(string.Empty))
		{
			bgmObject.Stop();
			return false;
		}
		
		// 패키지에서
		AudioClip clip = Resources.Load(path) as AudioClip;
		// If the resource is missing, the music already playing continues untouched.
		if (null == clip)
			return false;
		
		bgmObject.clip	= clip;
		bgmObject.loop	= loop;
		
		bgmObject.Play();
		
		return true;
	}
	
	/// <summary>
	/// Stop the specified path.
	/// </summary>
	/// <param name="path">Path.</param>
	public void Stop(string path, UnityEngine.Object Owner = null)
	{
		int ownerId = 0;
		if (null != Owner)
			ownerId = Owner.GetHashCode();
		
		if (false == _dicLoopSounds.ContainsKey(ownerId))
			return;
			
		// Only the first looper with a matching path is removed per call, even if several share
		// it.
		Looper looper = _dicLoopSounds[ownerId].Find( (Looper item) => { return item._path.Equals(path); } );
		if (null != looper)
		{
			looper._source.Stop();
			
			UnityEngine.Object.Destroy(looper._source.gameObject);
			
			_dicLoopSounds[ownerId].Remove(looper);
			// An owner group left empty is dropped, matching what Update does for expired loops.
			if (_dicLoopSounds[ownerId].Count.Equals(0))
			{
				_dicLoopSounds.Remove(ownerId);
			}
		}
	}
	
	/// <summary>
	/// Stop this instance.
	/// </summary>
	public void Stop()
	{
		// Stops sounds played with PlayOneShot on the effect source; loopers have their own
		// sources and keep playing.
		effectObject.Stop();
	}
	
	/// <summary>
	/// Stop the BGM.
	/// </summary>
	public void StopBGM()
	{
		if (null == bgmObject)
			return;
			
		bgmObject.Stop();
	}
	
	/// <summary>
	/// Pause the BGM.
	/// </summary>
	public void PauseBGM()
	{
		if (null == bgmObject)
			return;
			
		bgmObject.Pause();
	}
    
    public AudioClip ACFactoryMethod(string path)
    {
        if (ClientLogic.NXml.Config.ResourcePatchUse)
        {
            int beginIndex = path.LastIndexOf("/");
            int length = path.Length - (path.LastIndexOf("/") + 1);
            // The name is the text after the last '/', e.g. "Sfx/Hit" gives beginIndex 4 and
            // length 3, so "Hit"; a path without '/' gives index 0 and the full length, so the
            // whole string.
            string prefabName = path.Substring(++beginIndex, length);

            string url = NGameObject.NResource.NMonoBehaviour.NDownload.Resource.ResourceURL + "Sound.unity3d";
            NBase.NObject.Package package = NBase.NProcess.NPerform.Package.Search("Sound.unity3d");
            if (package == null)
                return null;

            return null;
        }
        else
            return null;
    }
	
	/// <summary>
	/// Gets the clip.
	/// </summary>
	/// <returns>The clip.</returns>
	/// <param name="path">Path.</param>
	/// <remarks> 뒤늦게 필요한 리소스를 로딩(destroy, create). </remarks>
	public AudioClip GetClip(string path)
	{		
		AudioClip clip = null;
		
		// 최대 저장 수를 0개로 주었다면 그냥 즉시로드
		if (0 == _capacity)
		{
			// With capacity 0 the clip is loaded fresh on every call and never stored.
			clip = ACFactoryMethod(path);
			if (null == clip)
				return null;

			effectObject.PlayOneShot(clip);
			
			return clip;
		}
		
		
		// 캐시 되어 있는 경우
		for (int i = 0; i < _listPriorityClips.Count; ++i)
		{
			ItemPair item = _listPriorityClips[i];
			if (item._path.Equals(path))
			{
				clip = item._clip;
				
				
				// 0번째 인덱스가 아니면 하나 뒤(하나의 우선순위 높아짐)로
				if (0 < i)
				{
					ItemPair t	= _listPriorityClips[i];
					ItemPair t1 = _listPriorityClips[i - 1];
					
					_listPriorityClips[i] = t1;
					_listPriorityClips[i - 1] = t;
				}
				
				break;
			}
		}
		
		//오브잭 로딩
		if (null == clip)
		{
			clip = ACFactoryMethod(path);
			if (null == clip)
				return null;
			
			// 최대 수를 넘었으면, 맨 마지막 삭제
			if (_listPriorityClips.Count == _capacity)
			{
				_listPriorityClips.RemoveAt(_capacity - 1);
			}
			
			//목록 추가
			ItemPair pair = new ItemPair();
			pair._path = path;
			pair._clip = clip;
			_listPriorityClips.Add(pair);
		}
		
		return clip;
	}

#pragma warning restore 0219
}

}
