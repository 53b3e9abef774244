/*
 * During a run, shows the nearest friend score still ahead of the player and how many points
 * remain to reach it. gameStarted picks the first target with a score of 0; afterwards updateScore
 * shows the gap each time it is called and searches for the next target once the gap is gone. When
 * no loaded score is higher, the object deactivates and stops reacting to updateScore. The
 * target's avatar arrives through a static profile-image event and is loaded from disk into one
 * reused texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class FriendScore : MonoBehaviour
{
    #region Static variables
    
    public	Texture2D	emptyAvatar;
    
    #endregion
    
    #region Variables
    public	GameObject	avatar;
    public CCText score;

    private int currentFriendScore;
    /// <summary>
    /// The texture the avatar images are loaded into, made on the first load and reused after.
    /// </summary>
    private Texture2D loadedAvatar;
    /// <summary>
    /// Starts true so updateScore does nothing until checkForScore has found a higher score.
    /// </summary>
    private bool iAmTopScore = true;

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

    /// <summary>
    /// With a target of 300 and a current score of 180, the text shows 120; at 300 or more the gap
    /// is not positive, and a new target is searched for.
    /// </summary>
    public void updateScore(int myCurrentScore)
    {
        if (!iAmTopScore)
        {
            int scoreDiff = currentFriendScore - myCurrentScore;
            if (scoreDiff > 0)
            {
                score.Text = scoreDiff.ToString();
            }
            else
            {
                checkForScore(myCurrentScore);
            }
        }

    }

    public void gameStarted()
    {
        Debug.Log("FS game started");
        if(AchievementsAndScoresOperations.instance.loadedScores!=null){
            Debug.Log(AchievementsAndScoresOperations.instance.loadedScores.Count);
            if (AchievementsAndScoresOperations.instance.loadedScores.Count > 0)
            {
                checkForScore(0);
            }
        }
    }

    private void checkForScore(int myCurrentScore)
    {
        if(AchievementsAndScoresOperations.instance.loadedScores!=null){
            if (AchievementsAndScoresOperations.instance.loadedScores.Count > 0)
            {
                GPGScore entry;
                int index = -1;
                // Scans from the last entry back to the first and takes the first score above
                // myCurrentScore. For [500, 300, 120] and 150, index 2 (120) is skipped and index
                // 1 (300) is chosen; if the list is ordered highest first, this is the smallest
                // score still ahead.
                for (int i = AchievementsAndScoresOperations.instance.loadedScores.Count - 1; i >= 0; i--)
                {
                    entry = AchievementsAndScoresOperations.instance.loadedScores[i];
                    if ( (int)entry.value > myCurrentScore)
                    {
                        index = i;
                        break;
                    }
                }

                Debug.Log("index= " + index);
                    
                if (index != -1)
                {
                    this.gameObject.SetActive(true);
                    entry = AchievementsAndScoresOperations.instance.loadedScores[index];
                    currentFriendScore = (int)entry.value;
                    Debug.Log(currentFriendScore);

                    if (string.IsNullOrEmpty(entry.avatarUrl))
                    {
                        avatar.renderer.material.mainTexture = emptyAvatar;
                    }
                    else
                    {
                        PlayGameServices.loadProfileImageForUri(entry.avatarUrl);
                    }

                    // On a new target the text shows the friend's full score; the gap appears only
                    // from the next updateScore call.
                    score.Text = entry.value.ToString();
            
                    iAmTopScore = false;
                }
                else
                {
                    // No higher score remains, so the indicator hides and, with iAmTopScore true,
                    // later updateScore calls are ignored.
                    this.gameObject.SetActive(false);
                    iAmTopScore = true;
                }
            }
        }
    }
   
    /// <summary>
    /// Handles the <see cref="GPGManager.profileImageLoadedAtPathEvent"/> event.
    /// </summary>
    /// <param name="path">Path.</param>
    private void profileImageLoadedAtPathEvent(string path)
    {
        // No path filtering: every loaded profile image reported by the event is loaded into this
        // avatar.
        Debug.Log("profileImageLoadedAtPathEvent: "+path);
        StartCoroutine(loadProfileImage(path));
    }
    
    IEnumerator loadProfileImage(string path)
    {
        Debug.Log("loadProfileImage");
        WWW www = new WWW("file://" + System.IO.Path.Combine(Application.persistentDataPath, path));
        yield return www;
        
        if (string.IsNullOrEmpty(www.error))
        {
            // The texture is created once and reused for later loads; a failed load shows
            // emptyAvatar instead.
            if (loadedAvatar == null) loadedAvatar = new Texture2D(128,128);
            avatar.renderer.material.mainTexture = loadedAvatar;
            www.LoadImageIntoTexture(avatar.renderer.material.mainTexture as Texture2D);
        }
        else
        {
            avatar.renderer.material.mainTexture = emptyAvatar;
        }
    }
    
    void OnDestroy()
    {
        GPGManager.profileImageLoadedAtPathEvent -= profileImageLoadedAtPathEvent;  
    }
}
