/*
 * Loads a remote image onto a UITexture, with one download at a time across all instances. Start
 * copies the material and calls addStack, which applies a PhotoPool texture at once or puts the
 * instance on the static downloadStack. nextDown pops the head of that queue when no download is
 * running and calls its stackDownload, which checks the pool again before starting _doDownLoad.
 * The static isStackDownload flag is the only lock, so each path that ends a download clears it
 * and calls nextDown to keep the queue moving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(UITexture))]
public class FaceDownLoadTexture : MonoBehaviour 
{
    public string url = string.Empty;
	public Material sMat;
    /// <summary>
    /// Shared by all instances and created by whichever of Start, init or addStack runs first.
    /// </summary>
    public static List<FaceDownLoadTexture> downloadStack = null;
    
    /// <summary>
    /// 액자 크기
    /// </summary>
    [HideInInspector]
    public float size;

    Texture2D				mTex 	= null;
	public  Material 		mMat	= null;

    public static bool isStackDownload = false;

    bool mDownloading = false;
    
    void Start() 
    {
        if (downloadStack == null) {
            downloadStack = new List<FaceDownLoadTexture>();
        }
        mMat = new Material(sMat);
        if (url != null && url != string.Empty) {
            addStack();
        }
    }

    /// <summary>
    /// Empties the shared queue and clears the busy flag, so the next nextDown starts a download
    /// again.
    /// </summary>
    public static void init() {
        if (downloadStack == null)
        {
            downloadStack = new List<FaceDownLoadTexture>();
        }
        downloadStack.Clear();

        isStackDownload = false;
    }

	private UITexture _ut = null;
	
    private UITexture ut{
        get {
            if (_ut == null) {
                _ut = GetComponent<UITexture>();
            }
            return _ut;
        }
    }
    
    /// <summary>
    /// Hides the texture and shows it again only when the pool already holds this URL; otherwise it
    /// stays hidden.
    /// </summary>
    public void ready() {
		if (ut.material != null && !PhotoPool.instance.hasTexture(ut.material.mainTexture)) {
			// Destroys the texture on the current material before a cached one is swapped in,
			// unless the pool keeps it for other instances.
			DestroyImmediate(ut.material.mainTexture);
        }

		ut.enabled = false;

		if (PhotoPool.instance.getTexture(url) != null) {
			if (this.mMat == null) {
                this.mMat = new Material(this.sMat);
            }
			mMat.mainTexture = PhotoPool.instance.getTexture(url);
			ut.material = mMat;

			// A size of 0 falls back to a scale of 78 by 78.
			if(size == 0)
				transform.localScale = new Vector3(78, 78, 1);
			else
				transform.localScale = new Vector3(size,size,1);
			
			ut.enabled = true;
			return;
        }
    }

    public void addStack() {

        if (downloadStack == null) {
            downloadStack = new List<FaceDownLoadTexture>();
        }

        if (url == null || url == string.Empty) {
            nextDown();
        }

		if (PhotoPool.instance.getTexture(url) != null) {
			if (this.mMat == null) {
                this.mMat = new Material(this.sMat);
            }
			mMat.mainTexture = PhotoPool.instance.getTexture(url);
			ut.material = mMat;
			if(size == 0)
				transform.localScale = new Vector3(78, 78, 1);
			else
				transform.localScale = new Vector3(size, size, 1);
			
			ut.enabled = true;
			nextDown();
			
        }
        
        else {
            if (url != string.Empty) {
                downloadStack.Add(this);
            }
            nextDown();
        }
    }
    
    public void nextDown() {

        if (downloadStack.Count <= 0) {
            return;
        }
        
        if (isStackDownload == false) {

			FaceDownLoadTexture stackDownload = downloadStack[0];
            downloadStack.Remove(stackDownload);

            // Destroyed instances compare equal to null under Unity; they are skipped along with
            // empty URLs by recursing to the next entry.
            if (stackDownload == null || stackDownload.url == string.Empty) {
                nextDown();
                return;
            }

            // Called on the dequeued instance rather than on this one, so the image lands on the
            // object that queued it.
            stackDownload.stackDownload();
        }
    }    
    
    public void stackDownload() {
		if (PhotoPool.instance.getTexture(url) != null) {
			if (this.mMat == null) {
                this.mMat = new Material(this.sMat);
            }
			mMat.mainTexture = PhotoPool.instance.getTexture(url);
			ut.material = mMat;
			if(size == 0)
				transform.localScale = new Vector3(78, 78, 1);
			else
				transform.localScale = new Vector3(size, size, 1);
			
			ut.enabled = true;
			nextDown();
			
        }
        
        else {
            StartCoroutine(_doDownLoad());
        }
    }

    public IEnumerator _doDownLoad() {
        
        // Set before the yield, so other instances queue up instead of starting parallel
        // downloads.
        isStackDownload = true;
        mDownloading = true;
        WWW www = new WWW(url);
        yield return www;
        mDownloading = false;

		// If url changed while waiting, this result is dropped and the new URL is queued.
		if (www.url != url)
		{
			isStackDownload = false;
			addStack();
		}
		else if (www.texture != null && www.texture.width > 30)
		{
			// --- Cache On --- //
			mTex = www.texture;

			// Textures 30 pixels wide or less count as failed. Wider ones are cached for all
			// instances, but only those wider than 100 are put on the material.
			PhotoPool.instance.setTexture(url, www.texture);
			
			if (mTex != null && mTex.width > 100)
			{

				mMat.mainTexture = mTex;

				if(www.isDone)
				{
					ut.material = mMat;
					if(size == 0)
						transform.localScale = new Vector3(78, 78, 1);
					else
						transform.localScale = new Vector3(size, size, 1);
				}
			}
			
			ut.enabled = true;
			www.Dispose();
		    isStackDownload = false;
		    nextDown();
			
		}
		else
		{
			www.Dispose();
			isStackDownload = false;
			nextDown();
		}
    }

    void OnDestroy()
    {
		// The coroutine stops along with the object, so the lock is released here and the queue is
		// advanced.
		if (mDownloading) {
			mDownloading = false;
			isStackDownload = false;
			nextDown();
		}

		if (mMat != null) {
			DestroyImmediate(mMat);
		}

		if (mTex != null)
		{
			DestroyImmediate(mTex);
		}

    }
}
