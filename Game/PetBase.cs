/*
 * Base for pets that follow the player and show tail effects loaded on demand. PlayParticleTail
 * and PlayGoTail request a missing tail from ResourceManager and return. LoadCompleteParticleTail
 * then instantiates it, parents it and stores it, and calls the matching Play method again, which
 * now finds the slot filled. Only one load runs at a time: requests made while isLoading is true
 * are dropped, not queued. ResetTails destroys every loaded tail.
 */
using UnityEngine;

public class PetBase : FieldObject
{ 
	public PetData nowPetData;
	
	public ParticleSystem[] particleTails;
	public GameObject[] goTails;
	
	public Transform[] TranTails;
	
	public Transform[] TranObjTails;
	
	public float baseX;
	
	GameObject tmpObj;
	protected bool isLoading;
	
	private tk2dSpriteAnimation targetAni_tmp_ChangeAnimation;
	
	public Xbool isReady = (Xbool) false;
	
	protected bool isSky = true;
	
	/// <summary>
	/// Set by whichever Play method last started a load. It tells the load callback whether to
	/// store a particle tail or an object tail.
	/// </summary>
	protected bool isParticle = true;
	
	protected bool isTailSky = true;
	/// <summary>
	/// Counters cleared by Init. Subclasses and callers update them.
	/// </summary>
	public Xint reviveFromLeftFallNum = (Xint) 0;
	public Xint reviveFromDownFallNum = (Xint) 0;
	public Xint addShieldNum = (Xint) 0;
    public Xint reviveNum = (Xint)0;

	protected override void FuncAwake()
	{
		base.FuncAwake();
		
		isLoading = false;
		
		ResetTails();
	}
	
	public void Init(){
		isReady = (Xbool) false;
		
		reviveFromLeftFallNum = (Xint) 0;
		reviveFromDownFallNum = (Xint) 0;
		addShieldNum = (Xint) 0;
	}
	
	public void ChangeAnimation(string petcode)
	{
		ResourceManager.GetInstance().GetPetSprite(petcode, ani, "run");
	}
	
	
	public void StopAllParticleTails()
	{
		for(int i = 0; i < particleTails.Length; i++) {
			StopParticleTail(i);
		}
		
		for(int i = 0; i < goTails.Length; i++) {
			if ( goTails[i] == null ) {
				continue;
			}
			
			goTails[i].SetActive(false);
		}	
	}
	
	public void PlayParticleTail(int index_p)
	{
		// Unlike PlayGoTail, this has no bounds check, so index_p must be valid for particleTails.
		if ( particleTails[index_p] == null ) {  
			
			if ( isLoading == true ) {
				return;
			}
			isLoading = true;
			
			isParticle = true;
			
			isTailSky = isSky;
			// This pet always uses the sky tail, even on land.
			if( nowPetData.code == "PET_U_015" ) {

				isTailSky = true;
				
			}
			// {0:00} pads the index, so index 3 requests "petsky03".
			if(isTailSky)
				ResourceManager.GetInstance().SetLoadPettail(this.LoadCompleteParticleTail, string.Format("petsky{0:00}", index_p), index_p);
			else
				ResourceManager.GetInstance().SetLoadPettail(this.LoadCompleteParticleTail, string.Format("petland{0:00}", index_p), index_p);
			
		} else {
			particleTails[index_p].gameObject.SetActive(true);
			particleTails[index_p].Play();
		}	
	}


	int num;
	public void ResetTails(){
		
		//Memory 053 사용된 파츠 디스트로이 하려보겠습니다..
		for(num = 0; num < particleTails.Length; num++) {
			
			if( particleTails[num] == null )
				continue;
			
			Destroy(particleTails[num].gameObject);
			particleTails[num] = null;
			
		}
		
		for(num = 0; num < goTails.Length; num++) {
			if ( goTails[num] == null )
				continue;
			
			Destroy(goTails[num].gameObject);
			goTails[num] = null;
		}
	}
	
	public void LoadCompleteParticleTail(GameObject go, int idx)
	{
		isLoading = false;
		
		// The loaded asset is copied, and the copy is what gets parented and stored.
		tmpObj = (GameObject) Instantiate(go);
		
		if ( isParticle == true ) {
			tmpObj.transform.parent = TranTails[idx];
		} else {
			tmpObj.transform.parent = TranObjTails[idx];		
		}
		tmpObj.transform.localPosition = Vector3.zero;
		
		if ( isParticle == true ) {
			particleTails[idx] = tmpObj.GetComponent<ParticleSystem>();
		} else {
			goTails[idx] = tmpObj;
		}
		
		// These two pets move their tail down after it was zeroed above.
		switch (nowPetData.code) {
		case "PET_U_016" :
			tmpObj.transform.localPosition = new Vector3(0, -20, 0);
			break;
		case "PET_U_015" :
			tmpObj.transform.localPosition = new Vector3(0, -10, 0);
			break;
		}
		
		tmpObj = null;

		if ( isParticle == true ) {
			PlayParticleTail(idx);
		} else {
			PlayGoTail(idx);
		}
	}
	
	public void PlayGoTail(int index_p)
	{
		// An index past the array is ignored.
		if ( index_p >= goTails.Length ) {
			return;
		}
		
		if ( goTails[index_p] == null ) {  
			
			if ( isLoading == true ) {
				return;
			}
			isLoading = true;
			
			isParticle = false;
	
			if (isSky)
				ResourceManager.GetInstance().SetLoadPettail(this.LoadCompleteParticleTail, string.Format("petskyobj{0:00}", index_p), index_p);
			else
				ResourceManager.GetInstance().SetLoadPettail(this.LoadCompleteParticleTail, string.Format("petlandobj{0:00}", index_p), index_p);
			
		} else {
			goTails[index_p].SetActive(true);
		}	
	}
	
	public void StopParticleTail(int index_p)
	{
		if ( particleTails[index_p] == null ) {  
			return;
		} else {
			
			particleTails[index_p].Stop();
			particleTails[index_p].gameObject.SetActive(false);
		}	
	}
}
