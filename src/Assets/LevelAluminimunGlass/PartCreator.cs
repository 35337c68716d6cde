/*
 * Lets the player place, move, rotate and delete a limited stock of parts before the level runs. A
 * Place method instantiates a prefab as newPart and enters move mode. Update then drags the part
 * over "Platforms" colliders until a left click parents it beside the hit platform. Clicking a
 * placed part selects it again, so the DeleteMove widget's buttons can move or delete it and a
 * right click can turn it. Delete returns a part to its stock by clone name, and UpdateCountPart
 * shows the stocks every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PartCreator : MonoBehaviour {

	public GameObject partSwitch;
	public GameObject partPowerUp;
	public GameObject partJump;
	public GameObject partPlume;
	public GameObject partTeleporter;
	public GameObject partCatapult;

	public RectTransform partSet; 
	public GameObject DeleteMove;
	/// <summary>
	/// The one part being moved or selected; the Place methods, the selection code in Update and
	/// Delete all work on this shared reference.
	/// </summary>
	GameObject newPart;
	public bool isMoveOn;
	bool isAfterPlace;
	StartGameScript sgObj;
	BoxCollider colObject; 
	public Text SwitchtextValue;
	public Text JumptextValue;
	public Text CattextValue;
	public Text PowertextValue;
	public Text TeleportertextValue;
	public Text PlumetextValue;
	bool cat;
	/// <summary>
	/// True from a Place call until the part is dropped on a platform; a further Place call in that
	/// window replaces the unplaced part instead of adding one.
	/// </summary>
	bool putted;
	[Header("Number of Obstacles")]
	[Space(10)]
	[Space(15)]
	public bool isSwitchPart;
	public int Switchpart;

	[Space(10)]
	public bool isPowerUpPart;
	public int PowerUpPart;

	[Space(10)]
	public bool isJumpPart;
	public int Jumppart;

	[Space(10)]
	public bool isPlumePart;
	public int Plumepart;

	[Space(10)]
	public bool isTeleporterPart;
	public int TeleporterPart;

	[Space(10)]
	public bool isCatapult;
	public int CatapultPart;
	BallController bcObj; 
	void Start () {
		sgObj=GameObject.Find("UIManager").GetComponent<StartGameScript>();
		bcObj=GameObject.Find("Ball_Default").GetComponent<BallController>();
	}


	public void PlaceSwitch(){
		// Placement needs the level not running, the switch type enabled for this level and a
		// stock above zero.
		if(!bcObj.islevelPlayable) {
				if(isSwitchPart && Switchpart > 0) {
					// Example: with Switchpart 1 and an unplaced part from another Place call,
					// Delete returns that part to its stock, the new switch takes the old position
					// and Switchpart drops to 0.
					if(putted)
					{
						var a=newPart.transform.position;
						Delete();
						newPart = Instantiate (partSwitch);newPart.transform.position=a;
					}
					else{
						
						newPart = Instantiate (partSwitch);
					}

					Switchpart--;
					// Closing the menu, showing and snapping the widget, and then MoveButton put
					// the new part straight into move mode.
					sgObj.CloseMenu ();
					SetPartSettingActive ();
					PartSetting ();
					MoveButton ();
					putted=true;
				}


		}
	}

	public void PlacePowerUp(){
		if(!bcObj.islevelPlayable) {
			if(isPowerUpPart && PowerUpPart > 0) {
				if(putted)
				{	var a=newPart.transform.position;
					Delete();
					newPart = Instantiate (partPowerUp);newPart.transform.position=a;
				}
				else{
					
					newPart = Instantiate (partPowerUp);
				}
				PowerUpPart--;
				sgObj.CloseMenu ();
				SetPartSettingActive ();
				PartSetting ();
				MoveButton ();
				putted=true;
			}


		}
	}
	public void PlaceJump(){
		if(!bcObj.islevelPlayable) {
			if(isJumpPart && Jumppart > 0) {
				if(putted)
				{	var a=newPart.transform.position;
					Delete();
					newPart = Instantiate (partJump);newPart.transform.position=a;
				}
				else{
					
					newPart = Instantiate (partJump);
				}
				Jumppart--;
				sgObj.CloseMenu ();
				SetPartSettingActive ();
				PartSetting ();
				MoveButton ();
				putted=true;
			}
		}
	}

	public void PlacePlume(){
		if(!bcObj.islevelPlayable) {
			if(isPlumePart && Plumepart > 0) {
				if(putted)
				{	var a=newPart.transform.position;
					Delete();
					newPart = Instantiate (partPlume);newPart.transform.position=a;
				}
				else{
					
					newPart = Instantiate (partPlume);
				}
				Plumepart--;
				sgObj.CloseMenu ();
				SetPartSettingActive ();
				PartSetting ();
				MoveButton ();
				putted=true;
			}
		}
	}
	public void PlaceTeleporter(){
		if(!bcObj.islevelPlayable) {
				if(isTeleporterPart && TeleporterPart> 0) {
					if(putted)
					{	var a=newPart.transform.position;
						Delete();
						newPart = Instantiate (partTeleporter);newPart.transform.position=a;
					}
					else{
						
						newPart = Instantiate (partTeleporter);
					}
					TeleporterPart--;
					sgObj.CloseMenu ();
					SetPartSettingActive ();
					PartSetting ();
					MoveButton ();
					putted=true;
				}

		}
	}

	public void PlaceCatapult(){
		cat=true;
		if(!bcObj.islevelPlayable) {
			if(isCatapult && CatapultPart > 0) {
				if(putted)
				{	var a=newPart.transform.position;
					Delete();
					newPart = Instantiate (partCatapult);newPart.transform.position=a;
				}
				else{
					
					newPart = Instantiate (partCatapult);
				}
				CatapultPart--;
				sgObj.CloseMenu ();
				SetPartSettingActive ();
				PartSetting ();
				MoveButton ();
				putted=true;
			}


		}
	} 

	/// <summary>
	/// GetComponentsInChildren(true) includes inactive children, so the whole hierarchy changes
	/// layer; a null object is ignored.
	/// </summary>
	public static void SetLayerRecursively(GameObject go, int layerNumber)
	{
		if (go == null) return;
		foreach (Transform trans in go.GetComponentsInChildren<Transform>(true)) {
			trans.gameObject.layer = layerNumber;
		}
	}

	void Update(){
		// Runs first and in every mode, so the stock labels stay current during play as well.
		UpdateCountPart ();
		if(!bcObj.islevelPlayable) {
			if(isMoveOn && !sgObj.isMenuOpen){
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hitInfo;
				float rayMaxDis = 100f;
				LayerMask rmask = 1 << LayerMask.NameToLayer ("Platforms");
				// The ray is limited to 100 units and the "Platforms" layer. The part snaps to the
				// hit platform's transform position, its pivot, not to the hit point.
				if (Physics.Raycast(ray, out hitInfo, rayMaxDis, rmask)) {
					CAT ();
					newPart.transform.position = hitInfo.transform.position;
					// IsPointerOverGameObject keeps a UI click from dropping the part. Dropping
					// parents the part to the platform's parent, moves the platform's hierarchy to
					// layer 11 and clears putted.
					if (Input.GetMouseButtonDown (0) && !EventSystem.current.IsPointerOverGameObject()) {
						newPart.transform.position = hitInfo.transform.position;
						isMoveOn=false;
						GameObject platform= hitInfo.transform.gameObject;
						newPart.transform.parent=platform.transform.parent;
						SetLayerRecursively(platform,11);
						isAfterPlace=true;
						FirstTime =1;
						putted=false;
						Debug.Log("Called");
					}
					PartSetting();
				}
			} else if(isAfterPlace){
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hitInfo;
				int layerMask = 6144; 
				// Selects an already placed part by its tagged collider. The part is the
				// collider's parent, or for a catapult's "Throw" collider the parent of that
				// parent.
				if (Input.GetMouseButtonDown (0) && Physics.Raycast (ray, out hitInfo, Mathf.Infinity, layerMask)) {
					
					if (hitInfo.collider.tag == "PowerUp" || hitInfo.collider.tag == "SpringFinal" || hitInfo.collider.tag == "Spring" || hitInfo.collider.tag == "PartCollid" || hitInfo.collider.tag == "Field_Switch") {
						newPart = hitInfo.collider.gameObject.transform.parent.gameObject;
						newPart.SetActive (true);
						SetPartSettingActive ();
						PartSetting ();
						selectedNewpart=true;
					}
					else if(hitInfo.collider.tag=="Throw"){
						GameObject baseCat =  hitInfo.collider.gameObject.transform.parent.gameObject;
						newPart= baseCat.transform.parent.gameObject;
						newPart.SetActive (true);
						SetPartSettingActive ();
						PartSetting ();
						Debug.Log (newPart);
						selectedNewpart=true;
					}
				} 
			}
			// This block is not chained to the branches above. GetMouseButtonDown stays true for
			// the whole frame, so a click handled there is seen here too.
			if (selectedNewpart) {
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hitInfo;
				int Screenlayer = 1<<12;
				int Defaultlayer = 1 << LayerMask.NameToLayer ("Default");
				int Platformslayer = 1 << LayerMask.NameToLayer ("Platforms");
				var layerMask = Defaultlayer|Platformslayer;  
				if (Input.GetMouseButtonDown (0)){
					// The widget's buttons are hit only on layer 12. A click that misses them but
					// hits the Default or Platforms layer just hides the widget.
					if (Physics.Raycast (ray, out hitInfo, Mathf.Infinity, Screenlayer)) {
						if (hitInfo.collider.tag == "ButtonMove") {
							MoveButton ();
							PartSelectDeselect ();
						} 
						if (hitInfo.collider.tag == "ButtonDelete") {
							PartSelectDeselect ();
							Delete ();
							selectedNewpart = false;
						}
					} else if (Physics.Raycast (ray, out hitInfo, Mathf.Infinity, layerMask)) {
						DeleteMove.SetActive (false);
						isAfterPlace = true;

					} 
				}
			}					
			// A right click turns the selected part a quarter turn about y while the widget is
			// visible.
			if(Input.GetMouseButtonDown(1) && DeleteMove.activeInHierarchy){
				newPart.transform.Rotate(0,90,0);
			}	
		}
		if(bcObj.islevelPlayable){
			SetPartSettingInActive ();
		}
	}
	/// <summary>
	/// newPart must have a parent. This sets the parent's hierarchy to layer 9, detaches the part
	/// and puts it on layer 11.
	/// </summary>
	void PartSelectDeselect(){
		GameObject platform= newPart.transform.parent.gameObject;
		SetLayerRecursively(platform,9);
		newPart.transform.parent = null;
		PartCreator.SetLayerRecursively(newPart,11);
	}

	void PartSetting(){
		Vector3 pos = newPart.transform.position;
		DeleteMove.transform.position = pos; 
	}

	public void MoveButton(){
		isMoveOn = true;
	}

	public void SetPartSettingActive(){
		DeleteMove.SetActive (true);
	}
	public void SetPartSettingInActive(){
		DeleteMove.SetActive (false);
	}
	public void Delete(){
		Debug.Log("ddd");
		isMoveOn = false;
		// Instantiate names a copy after its prefab plus "(Clone)", and each check pairs one such
		// name with one stock; a part with any other name is destroyed without a stock change.
		if(newPart.name == "Field_Catapult_2(Clone)")
		CatapultPart++;

		if(newPart.name == "Field_Switch(Clone)")
		Switchpart++;
		
		if(newPart.name == "Field_Spring(Clone)")
		Jumppart++;
				
		if(newPart.name == "Plume_jnts(Clone)")
		Plumepart++;
				
		if(newPart.name == "Field_Teleport1(Clone)")
		TeleporterPart++;

		if(newPart.name == "Field_PowerUp(Clone)")
		PowerUpPart++;

		Destroy (newPart);
		SetPartSettingInActive ();
	}
	void UpdateCountPart(){
		SwitchtextValue.text = Switchpart.ToString ();
		PowertextValue.text = PowerUpPart.ToString ();
		JumptextValue.text = Jumppart.ToString();
		PlumetextValue.text = Plumepart.ToString();
		TeleportertextValue.text = TeleporterPart.ToString();
		CattextValue.text = CatapultPart.ToString();

	}
	void CAT(){
		// Casts a ray 5 pixels right of the cursor against "Platforms" and only logs the hit
		// platform's position; it changes no state.
		Ray ray = Camera.main.ScreenPointToRay (new Vector3(Input.mousePosition.x+5f, Input.mousePosition.y, Input.mousePosition.z));
		RaycastHit hitInfo;
		float rayMaxDis = 100f;
		LayerMask rmask = 1 << LayerMask.NameToLayer ("Platforms");
		if (Physics.Raycast(ray, out hitInfo, rayMaxDis, rmask)) {
			Debug.Log (hitInfo.transform.position);
		}
	}
	int FirstTime=0;
	bool selectedNewpart=true;
	/// <summary>
	/// Turns on move, re-selection and widget handling together, so Update treats newPart as being
	/// moved again.
	/// </summary>
	public void ResetPartSetting(){
		isAfterPlace=true;
		isMoveOn = true;
		selectedNewpart = true;
	}
}
