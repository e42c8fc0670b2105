/*
 * Encodes a texture as base64 PNG and passes it with a caption to the native sharing proxy; the
 * private callbacks report the outcome through the static event.
 */
using UnityEngine;

public class AndroidInstagramManager : SA.Pattern.Singleton<AndroidInstagramManager> {
	
	//Action
	public static event System.Action<InstagramPostResult> OnPostingCompleteAction = delegate {};

	//--------------------------------------
	// PUBLIC METHODS 
	//--------------------------------------
	
	public void Share(Texture2D texture) {
		Share(texture, string.Empty);
	}
	
	public void Share(Texture2D texture, string message) {
		byte[] val = texture.EncodeToPNG();
		string val_str = System.Convert.ToBase64String(val);
		AN_SocialSharingProxy.InstagramPostImage(val_str, message);
	}


//--------------------------------------
// Callbacks
//--------------------------------------	
		
	private void OnPostSuccess() {
		OnPostingCompleteAction(InstagramPostResult.RESULT_OK);
	}
	
	private void OnPostFailed(string data) {
		int val = System.Convert.ToInt32(data);
		// Codes other than 1 and 2 keep this default, and a non-numeric string makes ToInt32 throw
		// before the event fires.
		InstagramPostResult result = InstagramPostResult.NO_APPLICATION_INSTALLED;
		switch(val) {
		 case 1:
			result = InstagramPostResult.NO_APPLICATION_INSTALLED;
				break;
		 case 2: 
			result = InstagramPostResult.INTERNAL_EXCEPTION;
				break;
		}
		OnPostingCompleteAction(result);
	}	
}
