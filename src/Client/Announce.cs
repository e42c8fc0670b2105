/*
 * Holds shared constants: XML node names for customize data, error format strings (three take one
 * argument, the range message takes none), and camera size and shake values kept as mutable
 * statics that any code can change.
 */
using UnityEngine;

namespace Client
{
	public class Announce
	{
		public static readonly string	_xmlCustomize_NodeName 		= "Customize";
		public static readonly string	_xmlCustomize_PartsName 	= "Parts";
		
		public static readonly string	_exceptionLoadFailed		= "[{0}] 파일 로드 실패!";
		public static readonly string	_exceptionFindItem			= "[{0}] 파일 검색 실패!";
		public static readonly string	_exceptionExistItem			= "[{0}] 중복 아이템!";
		public static readonly string	_exceptionOverflowIndex		= "범위 초과!";

		public struct Camera
		{
			public static float _maxSize 			= 240.0f;
			public static float _minSize 			= 220.0f;
			public static float _shakeRange 		= 20.0f;
			public static float _shakeTick 			= 0.075f;
		}
	}
}
