/*
 * Runs the map confirm screen. It shows the chosen map's creeps, the slot markers the user has
 * unlocked, and the towers saved in those slots. It opens the monster info and tower selection
 * popups, and it starts the level. ChooseTowerInThisTile places, moves or swaps towers between
 * slots. It writes each tower's SlotNumber into DataController's user data, and it times object
 * destruction and creation to the one-second construct and deconstruct animations.
 * ListIndicatorTower and ListPointTower share slot indices, and currentIndexCreeps records which
 * creep figures to hide and restore around the popups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AlienDemons.Data;
using UnityEngine.UI;

public class MapConfirmController : MonoBehaviour
{
		/// <summary>
		/// This panel is shown when the user goes back with BackHome.
		/// </summary>
		public MapConfirmControllerNew mapConfirmNewController;

    [SerializeField]
    public TransitionalObject transitMapConfirm;

    [SerializeField]
    public TransitionGroup transitBorder;

	[SerializeField]
	public TransitionGroup transitTowerChoose;

    [SerializeField]
    public TransitionGroup transitMonsterChoose;

    /// <summary>
    /// These are the creep figures placed on the map, matched to map data by creepdata._CreepType.
    /// </summary>
    [SerializeField]
    public List<CreepUIClick> ListPrefab;

	/// <summary>
	/// Each entry is the parent transform for the tower in the slot of the same index in
	/// ListIndicatorTower.
	/// </summary>
	[SerializeField]
	public List<Transform> ListPointTower;

	/// <summary>
	/// Slot i matches a TowerData whose SlotNumber is i. A slot's CurrentTowerScript is null while
	/// no tower stands there.
	/// </summary>
	[SerializeField]
	public List<IndicatorUIClick> ListIndicatorTower;

    public MapDataBlock thisdata;

    public GameObject MonsterInfoDialog;

	public GameObject TowerInfoDialog;
    /// <summary>
    /// Preview clones from ShowPrefabMonsterInfo are parented here, and BackShowMonsterInfo
    /// destroys them.
    /// </summary>
    public Transform MonsterPrefabInfoPos;
    public Text MonsteInfoText;
    public Text MonsteInfoNameText;


    void Start()
    {
    }

    /// <summary>
    /// A null argument keeps the previous thisdata, so thisdata must already be set on the first
    /// call. Slots are switched on before towers are placed into them.
    /// </summary>
    public void Show(MapDataBlock data = null)
    {
	    if (data != null) {
		    thisdata = data;
	    }
        
	
        // Slide
        transitMapConfirm.TriggerTransition();

	    // Border
	    transitBorder.TriggerGroupTransition();
	    // Creep
	    ShowCreepDataOnMap(thisdata.CreepsPrefabTypes);
	    
	    //Show unlock slots
	    ShowUnlockSlots();
	    
		//Show tower
	    ShowTower();
	    
		EventManager.TriggerEvent(EventName.OnOpenMapConfirmController);
    }

	private void ShowUnlockSlots(){
		// Switches on the first SlotTowerCount markers and never switches any off. For example, a
		// count of 3 shows markers 0, 1 and 2. The count must not exceed ListIndicatorTower.Count.
		for (int i = 0; i < DataController.Instance()._UserData.SlotTowerCount; i++) {
			
			if (!ListIndicatorTower[i].gameObject.active) {
				ListIndicatorTower[i].gameObject.SetActive(true);
			}
		}
	}


	/// <summary>
	/// Holds the indices into ListPrefab of the creep figures on display. WhenShowPopUp hides
	/// exactly these figures, and WhenHidePopUp shows them again.
	/// </summary>
	private List<int> currentIndexCreeps = new List<int>();

	private void ShowCreepDataOnMap(List<CreepMapDataBlock> list)
		{
			// Clearing the list and hiding every figure first removes the previous map's creeps
			// before this map's creeps are shown.
			currentIndexCreeps.Clear();
			HideAllCreepPrefab();
	        if (list.Count > 0)
	        {
	            for (int i = 0; i < list.Count; i++)
	            {
	                for (int j = 0; j < ListPrefab.Count; j++)
	                {
	                    // if data = listPrefabmap
	                    if (ListPrefab[j].creepdata._CreepType == list[i]._CreepType)
	                    {
							// setactive
							ListPrefab[j].transform.gameObject.SetActive(true);
							// If list holds the same creep type twice, the index is added twice,
							// which only repeats the SetActive calls later.
							currentIndexCreeps.Add(j);
	                    }
	                }
	            }
	        }
	        else
	        {
				// HideAllCreepPrefab has just run, so every figure is inactive and
				// ShowAllCreepPrefab records every index. An empty creep list therefore shows all
				// figures.
				ShowAllCreepPrefab();
	        }
			
	}

	private void HideAllCreepPrefab(){
		for (int j = 0; j < ListPrefab.Count; j++)
	    {
		    if (ListPrefab[j].transform.gameObject.activeSelf) {
			    ListPrefab[j].transform.gameObject.SetActive(false);
		    }
	    }
	}

	private void ShowAllCreepPrefab(){
		for (int j = 0; j < ListPrefab.Count; j++)
	    {
		    if (!ListPrefab[j].transform.gameObject.activeSelf) {
				
				ListPrefab[j].transform.gameObject.SetActive(true);
				
			    currentIndexCreeps.Add(j);
		    }
	    }
	}

	// Tower
	private void ShowTower(){
		
		// A SlotNumber of -1 marks an unlocked tower that is not placed in any slot. Slots that
		// already hold a tower script are skipped, so calling Show again does not duplicate
		// towers.
		for (int i = 0; i < DataController.Instance()._UserData.TowerUnlocked.Count; i++) {
				TowerData tower = DataController.Instance()._UserData.TowerUnlocked[i];
                    if (tower.SlotNumber > -1)
                    {
						if (tower.SlotNumber > ListIndicatorTower.Count-1) {
							// This return ends the whole loop, so towers later in TowerUnlocked
							// are not placed either.
							return;
						}

						if (ListIndicatorTower[tower.SlotNumber].CurrentTowerScript == null) {
							
							CreateNewTower(tower.IDPrefab, tower.SlotNumber);


						}
                        
                    }
            }
	}

    GameObject FindTowerPrefab(int IDPrefab)
    {
        // Finds the shop prefab of the first TowersData entry whose prefabID matches. It returns
        // null if none matches, and CreateNewTower passes that result straight to Instantiate.
        for (int i = 0; i < DataController.Instance().MapsFixedDataBlock.TowersData.Count; i++)
        {
            if (DataController.Instance().MapsFixedDataBlock.TowersData[i]._UnitTower.prefabID == IDPrefab)
            {
                return DataController.Instance().MapsFixedDataBlock.TowersData[i].PrefabShop;
            }
        }
        return null;
    }

    #region Begin Menu
    public void BackHome()
    {
	    MenuController.instance.PlayClickButtonSound();
		
        // Slide
        transitMapConfirm.TriggerFadeOut();

        // Border
        transitBorder.TriggerGroupFadeOut();
        
        mapConfirmNewController.Show();
    }


    public void ClickShopTowerUpgrade()
    {
	     MenuController.instance.PlayClickButtonSound();
		
        // Slide
        transitMapConfirm.TriggerFadeOut();

        // Border
        transitBorder.TriggerGroupFadeOut();
        
	   
	    // This does the same as BackHome, except that it finds the panel by searching the scene
	    // instead of using mapConfirmNewController.
	    GameObject.FindObjectOfType<MapConfirmControllerNew>().Show();
    }

    #endregion

    #region MapChoose
    public void ClickShowMonsterInfo(CreepMapDataBlock data)
    {
	     // The click sound plays before the animation check, so a click that is blocked while a
	     // tower is building still sounds.
	     MenuController.instance.PlayClickButtonSound();
		if (CheckIfAnimationRunning()) {
            return;
        }
        transitMonsterChoose.TriggerGroupTransition();
        // The map's figures and towers are hidden before the preview clone is made.
        WhenShowPopUp();
        ShowPrefabMonsterInfo(data);
        EventManager.TriggerEvent(EventName.OnOpenMonsterPopUp);
    }    
    

    void ShowPrefabMonsterInfo(CreepMapDataBlock data)
    {
	    // Every figure whose type matches is cloned, and the name and info texts are set from data
	    // each time.
	    for (int j = 0; j < ListPrefab.Count; j++)
	    {
		    // if data = listPrefabmap
		    if (ListPrefab[j].creepdata._CreepType == data._CreepType)
		    {
				// list not add
				GameObject go = Instantiate(ListPrefab[j].transform.gameObject);
				// The source figure may have just been hidden by WhenShowPopUp, so the clone needs
				// activating.
				go.SetActive(true);
				go.transform.SetParent(MonsterPrefabInfoPos.transform);
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = new Vector3(0,180,0);
				go.transform.localScale = new Vector3(100,100,100);
				// Removing the Collider keeps the preview from getting the mouse events that
				// CreepUIClick reacts to.
				Destroy(go.GetComponent<Collider>());

                MonsteInfoNameText.text = data.NameInGame;
                MonsteInfoText.text = data.TextInfo;
		    }
	    }
	}

    public void BackShowMonsterInfo()
    {
	     MenuController.instance.PlayClickButtonSound();
		// Destroy takes effect at the end of the frame, so removing children while iterating over
		// the transform leaves the loop intact.
		foreach (Transform item in MonsterPrefabInfoPos.transform)
        {
            Destroy(item.gameObject);
        }
        transitMonsterChoose.TriggerGroupFadeOut();
        WhenHidePopUp();
		
		// The same event as in Show is raised, marking that the confirm screen is in front again.
		EventManager.TriggerEvent(EventName.OnOpenMapConfirmController);
    }
    #endregion







	#region  Tower
		///////------------------------------------ Select Tower
		// Show and Hide
		public int CurrentSlotChoose = 0;
	    public void ClickShowSelectTower(int index)
	    {
		     MenuController.instance.PlayClickButtonSound();
			if (CheckIfAnimationRunning()) {
            return;
        }
			Debug.Log("ClickShowSelectTower");
			// The slot index is kept so that ChooseTowerInThisTile, called later from
			// SelectTowerController.ClickOK, knows which slot to fill.
			CurrentSlotChoose = index;
	        transitTowerChoose.TriggerGroupTransition();
	        UnityEngine.Object.FindObjectOfType<SelectTowerController>().Show();
	        WhenShowPopUp();
			EventManager.TriggerEvent(EventName.OnOpenSelectTowerController);
	    }
	    
	    public void ClickHideSelectTower()
	    {
		     MenuController.instance.PlayClickButtonSound();
			// SelectTowerController.Hide calls this on both OK and Cancel, and ClickOK calls it
			// before ChooseTowerInThisTile. The map's towers are therefore visible again before
			// they are rebuilt.
			transitTowerChoose.TriggerGroupFadeOut();
	        WhenHidePopUp();
	    }


		// Choose Choose Choose
	    public void ChooseTowerInThisTile(int PrefabID)
	    {
		    // There are five cases. An empty slot with a tower that is not placed gets the tower
		    // at once. An empty slot with a tower placed elsewhere moves it over. A slot already
		    // holding that tower is left alone. A slot holding another tower swaps with the slot
		    // that holds the chosen tower, or replaces its tower when the chosen one is not placed
		    // anywhere.
		    Debug.Log("CurrentSlotChoose: "+ CurrentSlotChoose);
		    Debug.Log("Choose PrefabID: "+ PrefabID);


			if (ListIndicatorTower[CurrentSlotChoose].CurrentTowerScript == null) {
				// Find and check if object equal prefab
				bool isContainPrefab = false;

				for (int i = 0; i < ListIndicatorTower.Count; i++) {
					if (ListIndicatorTower[i].CurrentTowerScript != null){

						if (ListIndicatorTower[i].CurrentTowerScript.PrefabID == PrefabID) {
							isContainPrefab = true;

							// decontruct old one
							ListIndicatorTower[i].CurrentTowerScript.DeConstruct();
							GameObject CurrentTowerObject = ListIndicatorTower[i].CurrentTowerScript.gameObject;
							// ClearOldTower frees the old slot's SlotNumber at once and destroys
							// the object after one second. After destruction, Unity's null check
							// treats that slot's CurrentTowerScript as null, so the slot counts as
							// empty.
							StartCoroutine(ClearOldTower(CurrentTowerObject, ListIndicatorTower[i].CurrentTowerScript.PrefabID));
								
								break;
						}

					}
				}


				// Create and construct new Tile
				if (isContainPrefab) {
					// The one-second wait lets the old tower finish deconstructing before the same
					// tower appears in the new slot.
					StartCoroutine(CreateNewTowerCoroutine(PrefabID, CurrentSlotChoose));
				} else {
					CreateNewTower(PrefabID, CurrentSlotChoose);
				}
			} else {
			
				// decontruct old one
				if (ListIndicatorTower[CurrentSlotChoose].CurrentTowerScript != null) {
					

					Debug.Log("CurrentSlotChoose ID: "+ ListIndicatorTower[CurrentSlotChoose].CurrentTowerScript.PrefabID);
					// Choosing the tower already in this slot changes nothing.
					if (ListIndicatorTower[CurrentSlotChoose].CurrentTowerScript.PrefabID == PrefabID) {
						return;
					}

					// Find and check if object equal prefab
					bool isContainPrefab = false;
					int newPref = PrefabID;
					int oldPref = -1;
					int curIndex = CurrentSlotChoose;
					int changeIndex = -1;

					for (int i = 0; i < ListIndicatorTower.Count; i++) {
						if (ListIndicatorTower[i].CurrentTowerScript != null){

							if (ListIndicatorTower[i].CurrentTowerScript.PrefabID == PrefabID) {

								isContainPrefab = true;
								oldPref = ListIndicatorTower[CurrentSlotChoose].CurrentTowerScript.PrefabID;
								changeIndex = i;
								break;
							}
						}
					}

					// Create and construct new Tile
					if (isContainPrefab) {
						
						// The swap puts newPref in curIndex and oldPref in changeIndex. For
						// example, if slot 0 holds tower 5 and slot 2 holds tower 7, choosing 7
						// for slot 0 leaves slot 0 with 7 and slot 2 with 5.
						StartCoroutine(CreateNewTowerSameTime(newPref, oldPref, curIndex, changeIndex));
						
					} else {
						ListIndicatorTower[curIndex].CurrentTowerScript.DeConstruct();
						GameObject CurrentTowerObject = ListIndicatorTower[curIndex].CurrentTowerScript.gameObject;
						StartCoroutine(ClearOldTower(CurrentTowerObject, ListIndicatorTower[curIndex].CurrentTowerScript.PrefabID));


						// Both coroutines wait one second, so the old tower is destroyed in the
						// same frame the new one is created.
						StartCoroutine(CreateNewTowerCoroutine(newPref, curIndex));
					}
				}
			}

		}

		/////// Do OverTime
		private IEnumerator CreateNewTowerCoroutine(int newPrefabID, int indexIndicator) {
			// The wait matches the time given to the deconstruct animation.
			yield return MathUtils.GetWaitForSeconds(1f);

			CreateNewTower(newPrefabID, indexIndicator);
		}
		private IEnumerator ClearOldTower(GameObject go, int prefabID) {
			// set old tile in userdata to new data

			for (int j = 0; j < DataController.Instance()._UserData.TowerUnlocked.Count; j++)
            {
                    // Only the first entry with this IDPrefab is reset, and that happens before
                    // the wait.
                    if (DataController.Instance()._UserData.TowerUnlocked[j].IDPrefab == prefabID)
                    {
                        DataController.Instance()._UserData.TowerUnlocked[j].SlotNumber = -1;
						break;
                    }
                
            }

			yield return MathUtils.GetWaitForSeconds(1f);
			//Destroy old Tile
			GameObject.Destroy(go);
		}
		private IEnumerator CreateNewTowerSameTime(int id1, int id2, int index1, int index2) {
			// Both towers deconstruct together. After one second both are destroyed and rebuilt in
			// each other's slots. CreateNewTower then overwrites both SlotNumber values, so no
			// reset to -1 is needed.
			ListIndicatorTower[index1].CurrentTowerScript.DeConstruct();
			ListIndicatorTower[index2].CurrentTowerScript.DeConstruct();
			
			yield return MathUtils.GetWaitForSeconds(1f);
			
			GameObject CurrentTowerObject1 = ListIndicatorTower[index1].CurrentTowerScript.gameObject;
			GameObject CurrentTowerObject2 = ListIndicatorTower[index2].CurrentTowerScript.gameObject;

			//Destroy old Tile
			GameObject.Destroy(CurrentTowerObject1);
			GameObject.Destroy(CurrentTowerObject2);

			CreateNewTower(id1, index1);
			CreateNewTower(id2, index2);
		}


        // Create New
		private void CreateNewTower(int newPrefabID, int indexIndicator) {
			
			// The prefab must carry a TowerUIClick, which is registered for the slot before
			// Construct starts its build animation.
			GameObject prefab = FindTowerPrefab(newPrefabID);
            GameObject go = GameObject.Instantiate(prefab); 
            go.transform.SetParent(ListPointTower[indexIndicator]);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            ListIndicatorTower[indexIndicator].CurrentTowerScript = go.GetComponent<TowerUIClick>();
            ListIndicatorTower[indexIndicator].CurrentTowerScript.PrefabID = newPrefabID;
            ListIndicatorTower[indexIndicator].CurrentTowerScript.Construct();

			// Set new Tile to File
			for (int j = 0; j < DataController.Instance()._UserData.TowerUnlocked.Count; j++)
            {
                    // Only the first TowerUnlocked entry with this IDPrefab is updated. If none
                    // matches, the tower is shown but no slot is saved.
                    if (DataController.Instance()._UserData.TowerUnlocked[j].IDPrefab == newPrefabID)
                    {
                        DataController.Instance()._UserData.TowerUnlocked[j].SlotNumber = indexIndicator;
						break;
                    }
                
            }	
		}

	    // Check if a tower animation been playing
	    private bool CheckIfAnimationRunning() {
		    // Each TowerUIClick's Animator stays enabled while it builds or tears down. Construct
		    // switches it off one second later, and DeConstruct leaves it on until the object is
		    // destroyed. Any enabled Animator blocks the popups.
		    for (int i = 0; i < ListIndicatorTower.Count; i++)
		    {
			    if (ListIndicatorTower[i].CurrentTowerScript != null) {
				    if (ListIndicatorTower[i].CurrentTowerScript.ani.enabled) {
						return true;
				    }
			    }
		    }
		    return false;
	    }
	#endregion


				#region Buttons
				/// <summary>
				/// Creeps and towers are hidden and every slot's Collider2D is turned off, so
				/// clicks under a popup cannot reach IndicatorUIClick. Each marker must have a
				/// Collider2D.
				/// </summary>
				private void WhenShowPopUp() {
					// Border
            		transitBorder.TriggerGroupFadeOut();


	                for (int i = 0; i < currentIndexCreeps.Count; i++)
		            {
						
						ListPrefab[currentIndexCreeps[i]].gameObject.SetActive(false);

		            }

					for (int i = 0; i < ListIndicatorTower.Count; i++)
		            {
						if (ListIndicatorTower[i].CurrentTowerScript != null) {
							ListIndicatorTower[i].CurrentTowerScript.gameObject.SetActive(false);
						}
 						ListIndicatorTower[i].GetComponent<Collider2D>().enabled = false;

		            }
				}

				private void WhenHidePopUp() {
					// This reverses WhenShowPopUp, showing only the creeps recorded in
					// currentIndexCreeps and the slots that still hold a tower.
					transitBorder.TriggerGroupTransition();
	                for (int i = 0; i < currentIndexCreeps.Count; i++)
		            {
						ListPrefab[currentIndexCreeps[i]].gameObject.SetActive(true);
		            }
					for (int i = 0; i < ListIndicatorTower.Count; i++)
		            {
						if (ListIndicatorTower[i].CurrentTowerScript) {
							ListIndicatorTower[i].CurrentTowerScript.gameObject.SetActive(true);
						}
 						ListIndicatorTower[i].GetComponent<Collider2D>().enabled = true;
		            }
				}
	    public void ClickPlay()
	    {
		    MenuController.instance.PlayClickButtonSound();
			
	        // Border
            transitBorder.TriggerGroupFadeOut();
            // The half-second delay lets the border fade out first. Invoke finds LoadNewScene by
            // name, so renaming it breaks this call.
            Invoke("LoadNewScene", 0.5f);
	    }

   


		#region Private Method
		private void LoadNewScene() {
			// The scene to load comes from thisdata, as set by the last Show call that was given
			// data.
			newLoading.instance.LoadNewScene(thisdata.NameScene);
		}

		#endregion


		#endregion



}
