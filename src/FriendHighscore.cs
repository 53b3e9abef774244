/*
 * One row of the friends leaderboard, filled in by the caller setting the public fields and then
 * calling updateData. The row shows a 1-based rank, the name (or "Me" in red for the signed-in
 * player), the score and a background on every other row. Avatars are requested by URL and arrive
 * through a static profile-image event; each row derives an id from its URL to recognize its own
 * image among all loaded paths.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class FriendHighscore : MonoBehaviour
{
	#region Static variables
	
	public	Texture2D	emptyAvatar;
	
	#endregion
	
	#region Variables

	public	GameObject	background;
    public  TextMesh    positionText;
    public  GameObject  avatarObj;
    public  TextMesh    nameText;
    public  TextMesh    scoreText;
    [HideInInspector]
    public  int         position;
    [HideInInspector]
    public  int         score;
    [HideInInspector]
    public  string      name;
    [HideInInspector]
    public  string      playerId;
    [HideInInspector]
    public  string      avatarUrl;
	[HideInInspector]
	public	bool		avatarLoaded;

	private string		avatarId;

    public  Texture     avatar;
	
	#endregion

    #region Start / Update
	
	/// <summary>
	/// Start this instance.
	/// </summary>
    public void Start()
    {
        GPGManager.profileImageLoadedAtPathEvent += profileImageLoadedAtPathEvent;
    }

    #endregion
	
	public void updateData(){
		if( string.IsNullOrEmpty( avatarUrl ) )
		{
			avatarObj.renderer.material.mainTexture = emptyAvatar;
		}
		else
		{
			string[] avatarSegments = avatarUrl.Split('/');
			// The id joins the last two URL path segments with a dash, so "a/b/c/d" gives "c-d"; a
			// loaded path counts as this row's image when it contains that id.
			avatarId =  avatarSegments[avatarSegments.Length-2] + "-" + avatarSegments[avatarSegments.Length-1];
			PlayGameServices.loadProfileImageForUri(avatarUrl);
		}

        // position is 0-based, so the first row shows "1".
        positionText.text = (position + 1).ToString();
		if(AchievementsAndScoresOperations.instance.playerInfo!=null){
			if(playerId == AchievementsAndScoresOperations.instance.playerInfo.playerId){
				nameText.text = "Me";
				nameText.color = new Color(1,0,0);
			}
			else{
        		nameText.text = name;
			}
		}else{
			nameText.text = name;
		}
        scoreText.text = score.ToString();

		// Even positions (ranks 1, 3, 5…) show the background, giving alternating stripes.
		if(position%2==0){
			background.SetActive(true);
		}else{
			background.SetActive(false);
		}
	}

    /// <summary>
    /// Handles the <see cref="GPGManager.profileImageLoadedAtPathEvent"/> event.
    /// </summary>
    /// <param name="path">Path.</param>
    private void profileImageLoadedAtPathEvent(string path)
    {
		// Rows without an avatar URL never set avatarId and ignore every event; the event is
		// static, so each row sees every loaded image.
		if (avatarId == null)
		{
			return;
		}
 		Debug.Log("profileImageLoadedAtPathEvent: "+path + " " + path.Contains(avatarId));
        if (path.Contains(avatarId))
        {
			avatarLoaded = true;
			// Unsubscribes on the first match; OnDestroy therefore unsubscribes only when no match
			// has arrived.
			GPGManager.profileImageLoadedAtPathEvent -= profileImageLoadedAtPathEvent;
	        StartCoroutine(loadProfileImage(path));
        }
    }

    IEnumerator loadProfileImage(string path)
    {
				Debug.Log("loadProfileImage");
        WWW www = new WWW("file://" + System.IO.Path.Combine(Application.persistentDataPath, path));
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
			// A fresh 64×64 texture is assigned and then filled by LoadImageIntoTexture, which
			// replaces its size and contents with the loaded image.
			avatarObj.renderer.material.mainTexture = new Texture2D(64,64); 
	        www.LoadImageIntoTexture(avatarObj.renderer.material.mainTexture as Texture2D);
        }
        else
        {
			avatarObj.renderer.material.mainTexture = emptyAvatar;
        }
    }
	
	void OnDestroy()
	{
		if(!avatarLoaded){
			GPGManager.profileImageLoadedAtPathEvent -= profileImageLoadedAtPathEvent;	
		}
	}
}
