/*
 * Draws a car-selection garage with Unity's immediate-mode GUI, laid out on a 1024x768 grid that
 * OnGUI scales to the real screen, and shows one of the GOList objects as the current car. The
 * index of that car is held twice, in the static _currentID and in counter; ShowID keeps them
 * equal. Choosing a car writes its index to the PlayerPrefs key "CarNumber" and, like the menu
 * buttons, sets Loading.levelName before loading the "Loading" scene. Locked cars open a dialog
 * through the showConfirmation and showWarning flags, which persist across OnGUI calls until a
 * dialog button clears them.
 */
using UnityEngine;

[System.Serializable]
public class CarSelectMenu : MonoBehaviour {

	private float originalWidth = 1024.0f; //the normal screen resoloution that you need to show
	private float originalHeight = 768.0f; //the normal screen resoloution that your icon need to show
	/// <summary>
	/// Per-axis ratio of the real screen to the 1024x768 layout, recomputed in every OnGUI call; at
	/// 1920x1080 it is (1.875, 1.40625, 1).
	/// </summary>
	private Vector3 scale;

	private FXSound myFxSound;
	
	public Texture texture1, texture2, texture3, texture4, texture5, bg_texture, ctexture2;
	public Texture selectBtnTexture, sBtnSelector;
	private Texture tempTexture2;
	public Texture frameTexture2,backgroundFrameTexture2;
	
	public GUISkin bgSkin, skin, btnSkin, btnSkin2;
	public GUISkin unLockSkin,confirmationSkin,warningSkin;

	public Texture exitBtnTexture;
		
	public Font textFont;
	
    /// <summary>
    /// Start resets this to 1 and nothing else here changes it, so the selGridInt == 1 branch in
    /// OnGUI is taken unless another script or the Inspector changes it after Start.
    /// </summary>
    public int selGridInt = 1 ;
	
    bool bol;
    bool showWarning = false;
    bool showConfirmation = false;
    private int counter;
	private int Lapcounter =3;
	private int requiredPoints = 0;
	
	public GameObject[] GOList;
	
	/// <summary>
	/// Static, so it is shared by every instance and outlives scene loads, but Start overwrites it
	/// from PlayerPrefs each time the scene starts.
	/// </summary>
	static int _currentID;

	public Transform GOLocationSpot;
	
    // Use this for initialization
    public void Start () {


		// Every car's object is moved to the spot and hidden here; OnGUI then reactivates only the
		// one at _currentID.
		requiredPoints =0;
        myFxSound = (FXSound)FindObjectOfType(typeof(FXSound));
	    selGridInt =1;
        showWarning = false;
        showConfirmation = false;
		
		if(GOLocationSpot == null)
			GOLocationSpot = transform;

		foreach (GameObject gObj in GOList)
		{
			gObj.transform.position = GOLocationSpot.position;
		    gObj.SetActive(false);
		}

		// GetInt returns 0 for a missing key, so a first run stores a default of 3 laps.
		if(PlayerPrefs.GetInt ("NumberofLap")==0)
			PlayerPrefs.SetInt("NumberofLap" , 3);

		// A missing "CarNumber" key yields 0, so the first car is shown by default.
		_currentID = PlayerPrefs.GetInt("CarNumber");
        counter =  PlayerPrefs.GetInt("CarNumber");
    }
	
	
	// Update is called once per frame
	public void Update () 
	{
		// Spins the shown car about its own vertical axis at 20 degrees per second, whatever the
		// frame rate.
		GOList[_currentID].transform.RotateAround (GOList[_currentID].transform.position,Vector3.up,20*Time.deltaTime);

        // Runs every frame after Start's placement, so these fixed coordinates win; GOList must
        // hold at least six entries or this indexing throws.
        GOList[0].transform.position = new Vector3(-4, 0.2f, -6);
        GOList[1].transform.position = new Vector3(-4, 0.2f, -6);
        GOList[2].transform.position = new Vector3(-4, 0.2f, -6);
        GOList[3].transform.position = new Vector3(-4, 0.2f, -6);
        GOList[4].transform.position = new Vector3(-4, 0.2f, -6);
        GOList[5].transform.position = new Vector3(-4, 0.2f, -6);

	}
	
	public void OnGUI () 
	{
		GUI.skin = skin;
		GUI.skin.font = textFont;
		
		
		//find the ratio by dividing the current resolution to our desired resolution
		
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		
		// Saved so the scaled matrix does not leak into other OnGUI code; it is restored at the
		// end of this method.
		Matrix4x4 svMat = GUI.matrix; //save current matrix
		
		//substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		
		//buttons
		if(GUI.Button(new Rect(scale.x+795,scale.y+132, texture1.width,texture1.height),texture1,string.Empty))
        	{
				Loading.levelName = "MainMenu";
				Application.LoadLevel("Loading");
                myFxSound.SendMessage("buttonPressed_Menu");
        	}
		
		if(GUI.Button(new Rect(scale.x+795,scale.y+243, ctexture2.width, ctexture2.height),ctexture2,string.Empty))
        	{
				myFxSound.SendMessage("buttonPressed_Menu");
        	}
		
		if(GUI.Button(new Rect(scale.x+795,scale.y+355, texture1.width, texture1.height),texture3,string.Empty))
	    	{
	    		GameObject.Find("Startaps").SendMessage("showads");
				Loading.levelName = "Tracks";
				Application.LoadLevel("Loading");
   				myFxSound.SendMessage("buttonPressed_Menu");
	    	
	    	}
	    	
	    	if(GUI.Button(new Rect(scale.x+795,scale.y+468, texture1.width, texture1.height),texture4,string.Empty))
        	{
	    		GameObject.Find("Startaps").SendMessage("showads");
	    		Loading.levelName = "Settings";
				Application.LoadLevel("Loading");

	    		myFxSound.SendMessage("buttonPressed_Menu");
        	}
	    	
	    	// RepeatButton reports true on each GUI pass while held, not only on release.
	    	if(GUI.RepeatButton(new Rect(scale.x+794,scale.y+677,exitBtnTexture.width-5, exitBtnTexture.height),exitBtnTexture,string.Empty)) // RepeatButton
			{
	        	Application.Quit();
			}
	    
	    	if(GUI.Button(new Rect(scale.x+795,scale.y+580, texture1.width, texture1.height),texture5,string.Empty))
		    {
	        	Loading.levelName = "Credits";
				Application.LoadLevel("Loading");
	        	myFxSound.SendMessage("buttonPressed_Menu");
		    }
			
			if(selGridInt ==1)
				texture2 = ctexture2;
		    else
			  texture2 = tempTexture2;

	
        GUI.Box(new Rect(scale.x, 0, backgroundFrameTexture2.width, backgroundFrameTexture2.height), backgroundFrameTexture2, GUIStyle.none);
        GUI.Box(new Rect(scale.x + 760, scale.y + 78, frameTexture2.width, frameTexture2.height), frameTexture2, GUIStyle.none);
	   
	    	
	    // Called every GUI pass, so the current car stays visible even after ShowID hid the
	    // previous one.
	    GOList[_currentID].SetActive(true);
		DisplayGarage();
		
		// Next is hidden on the last car (index 5) and Previous on the first (index 0); ShowID
		// clamps as well.
		if(counter !=5)
		{
     		GUI.skin = btnSkin; // for next
     		// Both arrows disappear while a confirm or warning dialog is open, so the shown car
     		// cannot change beneath it.
     		if(!showConfirmation && !showWarning)
			if(GUI.Button(new Rect(scale.x+675,scale.y+390,100,104),string.Empty))
			{
				ShowNext();
				myFxSound.SendMessage("buttonPressed_SetCar");
					
			}
		}
		
		if(counter !=0)
		{
			GUI.skin = btnSkin2; // for previous
			if(!showConfirmation && !showWarning)
			if(GUI.Button(new Rect(scale.x+75,scale.y+390,100,104),string.Empty))
			{
				ShowPrevious();
				myFxSound.SendMessage("buttonPressed_SetCar");
			
			}
		}
		
		
		
		GUI.matrix = svMat; // restore matrix
    }

	/// <summary>
	/// Draws the coin and win totals, then the stats of the car at counter; car 0 needs no unlock,
	/// while cars 1 to 5 set requiredPoints to 1000, 2000, 5000, 7000 and 12000 and show the select
	/// button only if their "AvailableCarN" key is non-zero.
	/// </summary>
	public void DisplayGarage()
    {
		GUI.Label(new Rect(scale.x+900, scale.y+15, 350, 200),PlayerPrefs.GetInt("Toatal Coins").ToString());
		GUI.Label(new Rect(scale.x+960, scale.y+60, 350, 200),PlayerPrefs.GetInt("Race Wins").ToString());
   
        if (!bol)
        {
            bol = true;
        }

		if(counter == 0)
        {
  		
			GUI.Label(new Rect(scale.x+330, scale.y+160, 200, 100),"Peugeot 207");
			GUI.Label (new Rect(scale.x+625,scale.y+530,50,50),"Yes");
			GUI.Label (new Rect(scale.x+620,scale.y+565,50,50),"L4");
			GUI.Label (new Rect(scale.x+615,scale.y+595,80,50),"240 HP");
			GUI.Label (new Rect(scale.x+610,scale.y+630,120,50),"140 Km/h");
			
			if(GUI.RepeatButton(new Rect(scale.x+530,scale.y+660, selectBtnTexture.width,selectBtnTexture.height),selectBtnTexture))
            {
			selectionPerformed();
            }
		}
		
		else if(counter == 1)
        {
  			
			GUI.Label(new Rect(scale.x+345, scale.y+160, 200, 100),"Hummer H2");
			GUI.Label (new Rect(scale.x+625,scale.y+530,50,50),"Yes");
			GUI.Label (new Rect(scale.x+620,scale.y+565,50,50),"V8");
			GUI.Label (new Rect(scale.x+615,scale.y+595,80,50),"393 HP");
			GUI.Label (new Rect(scale.x+610,scale.y+630,120,50),"160 Km/h");
			
			// requiredPoints must be set before DrawUnlockButton runs, because that method and
			// confirmation compare and subtract this value.
			requiredPoints= 1000;
			
			if(PlayerPrefs.GetInt("AvailableCar1") !=0)
			{
				if(GUI.RepeatButton(new Rect(scale.x+530,scale.y+660, selectBtnTexture.width,selectBtnTexture.height),selectBtnTexture))
	            {
					selectionPerformed();
	            }
			}
			
			else
			{
				DrawUnlockButton();
				GUI.Label(new Rect(10,230,300,100),requiredPoints.ToString() +" Points Required");
			}
        }
		else if(counter == 2)
        {
  			
			
			GUI.Label(new Rect(scale.x+300, scale.y+160, 250, 100),"Nissan Pathfinder");
			GUI.Label (new Rect(scale.x+625,scale.y+530,50,50),"Yes");
			GUI.Label (new Rect(scale.x+620,scale.y+565,50,50),"V6");
			GUI.Label (new Rect(scale.x+615,scale.y+595,80,50),"260 HP");
			GUI.Label (new Rect(scale.x+610,scale.y+630,120,50),"184 Km/h");
			
			requiredPoints= 2000;
			
			if(PlayerPrefs.GetInt("AvailableCar2") !=0)
			{
				if(GUI.RepeatButton(new Rect(scale.x+530,scale.y+660, selectBtnTexture.width,selectBtnTexture.height),selectBtnTexture))
	            {
					selectionPerformed();
	            }
			}
			
			else
			{
				DrawUnlockButton();
				GUI.Label(new Rect(10,230,300,100),requiredPoints.ToString() +" Points Required");	
			}
		}
		else if(counter == 3)
        {
  			
			
			GUI.Label(new Rect(scale.x+295, scale.y+160, 250, 100),"Ferrari California");
			GUI.Label (new Rect(scale.x+625,scale.y+530,50,50),"Yes");
			GUI.Label (new Rect(scale.x+620,scale.y+565,50,50),"V8");
			GUI.Label (new Rect(scale.x+615,scale.y+595,80,50),"453 HP");
			GUI.Label (new Rect(scale.x+610,scale.y+630,120,50),"310 Km/h");
			
			requiredPoints= 5000;
			
			if(PlayerPrefs.GetInt("AvailableCar3") !=0)
			{
				if(GUI.RepeatButton(new Rect(scale.x+530,scale.y+660, selectBtnTexture.width,selectBtnTexture.height),selectBtnTexture))
	            {
					selectionPerformed();
	            }
			}
			
			else
			{
				DrawUnlockButton();
				GUI.Label(new Rect(10,230,300,100),requiredPoints.ToString() +" Points Required");	
			}
  
		}
		else if(counter == 4)
        {
  			
			
			GUI.Label(new Rect(scale.x+270, scale.y+160, 300, 100),"Mercedes Benz Mclaren");
			GUI.Label (new Rect(scale.x+625,scale.y+530,50,50),"Yes");
			GUI.Label (new Rect(scale.x+620,scale.y+565,50,50),"V8");
			GUI.Label (new Rect(scale.x+615,scale.y+595,80,50),"617 HP");
			GUI.Label (new Rect(scale.x+610,scale.y+630,120,50),"338 Km/h");
			
			requiredPoints= 7000;
			
			if(PlayerPrefs.GetInt("AvailableCar4") !=0)
			{
				if(GUI.RepeatButton(new Rect(scale.x+530,scale.y+660, selectBtnTexture.width,selectBtnTexture.height),selectBtnTexture))
	            {
					selectionPerformed();
	            }
			}
			
			else
			{
				DrawUnlockButton();
				GUI.Label(new Rect(10,230,300,100),requiredPoints.ToString() +" Points Required");	
			}
  
		}
		
		else if(counter == 5)
        {
			GUI.Label(new Rect(scale.x+265, scale.y+160, 300, 100),"Lamborghini Aventador");
			GUI.Label (new Rect(scale.x+625,scale.y+530,50,50),"Yes");
			GUI.Label (new Rect(scale.x+620,scale.y+565,50,50),"V12");
			GUI.Label (new Rect(scale.x+615,scale.y+595,80,50),"691 HP");
			GUI.Label (new Rect(scale.x+610,scale.y+630,120,50),"370 Km/h");
			
			requiredPoints= 12000; 

			if(PlayerPrefs.GetInt("AvailableCar5") !=0)
			{
				if(GUI.RepeatButton(new Rect(scale.x+530,scale.y+660, selectBtnTexture.width,selectBtnTexture.height),selectBtnTexture))
	            {
					selectionPerformed();
	            }
			}
			
			else
			{
				DrawUnlockButton();
				GUI.Label(new Rect(10,230,300,100),requiredPoints.ToString() +" Points Required");	
			}
		}
	}	
	
	public void ShowNext() => ShowID(_currentID + 1); 


	public void ShowPrevious() => ShowID(_currentID - 1);

	/// <summary>
	/// Clamps ID into 0..GOList.Length-1, e.g. with six cars ShowID(6) becomes 5 and ShowID(-1)
	/// becomes 0. The old object is hidden before the new one is shown, so passing the current
	/// index leaves it active.
	/// </summary>
	public void ShowID(int ID)
	{
		if (ID >= GOList.Length)
		{
			ID = GOList.Length-1;
		}
		else if (ID < 0)
		{
			ID = 0;
		}
		
		GOList[_currentID].SetActive(false);
		 _currentID = ID;
		GOList[_currentID].SetActive(true);
	
		// Keeps counter, which drives DisplayGarage and the arrow checks, equal to _currentID.
		counter = _currentID;
	}

	/// <summary>
	/// Reached from a RepeatButton, so holding the button can call it again before the scene change
	/// completes.
	/// </summary>
	public void selectionPerformed()
	{
		myFxSound.SendMessage("buttonPressed_Select");
		
		// Drawn only in the GUI pass that calls this, as a brief highlight over the select button.
		GUI.DrawTexture(new Rect(scale.x+542,scale.y+665,sBtnSelector.width-25,sBtnSelector.height-8), sBtnSelector);
		PlayerPrefs.SetInt("CarNumber",counter );
		Loading.levelName = "MainMenu";
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Called only while the shown car is locked, so the dialogs drawn from here appear only on a
	/// locked car's page.
	/// </summary>
	public void DrawUnlockButton()
	{
		GUI.skin = unLockSkin;
		GUI.Box(new Rect(scale.x,scale.y+165, 780, 250),string.Empty);
		
		if(GUI.Button(new Rect(scale.x+540,scale.y+663,236,66),string.Empty))
		{
            myFxSound.SendMessage("buttonPressed_Select");
            // Example: with 1500 coins on the car needing 2000, the warning opens; with 2000 or
            // more, the confirmation opens.
            if (PlayerPrefs.GetInt("Toatal Coins") >= requiredPoints)
				showConfirmation = true;
			else
				showWarning = true;
		}
		
		if(showConfirmation)
			confirmation();
		
		if(showWarning)
			warnings();
	}

	/// <summary>
	/// Uses unscaled-looking constants, but they still pass through the scaled GUI matrix set in
	/// OnGUI.
	/// </summary>
	public void confirmation()
	{
        GUI.skin = confirmationSkin;
		GUI.Box(new Rect((205)  , (220), 400, 240), string.Empty);
		
		if (GUI.Button(new Rect((240), (400), 130, 50), "YES"))
		{
            myFxSound.SendMessage("buttonPressed_Select");
			showConfirmation = false;
			// Marks the car unlocked before the cost is taken, e.g. 6000 coins unlocking the
			// 5000-point car leaves 1000.
			unLockCars();
			
			PlayerPrefs.SetInt("Toatal Coins",PlayerPrefs.GetInt("Toatal Coins") - requiredPoints);
		}
		
		if (GUI.Button(new Rect((440), (400), 130, 50), "NO"))
		{
            myFxSound.SendMessage("buttonPressed_Select");
            showConfirmation = false;
		}
	}
	
	public void warnings()
	{
        GUI.skin = warningSkin;
		GUI.Box(new Rect((205)  , (270), 400, 240), string.Empty);

        if (GUI.Button(new Rect((335), (450), 130, 50), "CANCEL"))
		{
            myFxSound.SendMessage("buttonPressed_Select");
            showWarning = false;
		}
	}
	
	/// <summary>
	/// Switches on counter's decimal text; counter 0 matches no case, so the first car is never
	/// written as unlocked, while cars 1 to 5 get "AvailableCarN" set to 1.
	/// </summary>
	public void unLockCars()
		{
			switch (counter.ToString() )
			{
				case "1":
				PlayerPrefs.SetInt("AvailableCar1",1);
				break;
				
				case "2":
				PlayerPrefs.SetInt("AvailableCar2",1);
				break;
				
				case "3":
				PlayerPrefs.SetInt("AvailableCar3",1);
				break;
				
				case "4":
				PlayerPrefs.SetInt("AvailableCar4",1);
				break;
				
				case "5":
				PlayerPrefs.SetInt("AvailableCar5",1);
				break;
			}
		}
	
}
