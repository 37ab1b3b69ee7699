/*
 * Draws the track selection screen on the same scaled 1024x768 canvas, where the player pages
 * through three tracks, sets a lap count and confirms. Start restores the lap count and the last
 * track index from PlayerPrefs into Lapcounter and counter2. OnGUI and DisplayTracks read these on
 * each call, the arrow buttons move counter2 through ShowNext and ShowPrevious, and selectTracks
 * saves both and returns to MainMenu. Tracks 1 and 2 can only be confirmed while their unlock
 * flags equal 1.
 */
using System;
using UnityEngine;
using System.Linq;
using Object = UnityEngine.Object;

[Serializable]
public class TrackSelectMenu : MonoBehaviour
{
    private float originalWidth;
    private float originalHeight;
    private Vector3 scale;
    /// <summary>
    /// Set in Start and used for every click sound, so an FXSound object must exist in the scene
    /// for SendMessage to have a target.
    /// </summary>
    private  FXSound myFxSound;
    public Texture texture1;
    public Texture texture2;
    public Texture texture3;
    public Texture texture4;
    public Texture texture5;
    public Texture lockedTexture;
    public Texture comingSoonTexture;
    private bool isFrom3rdMap=false;
    public Texture exitBtnTexture;
    public Texture ctexture3;
    public Texture selectBtnTexture;
    public Texture sBtnSelector;
    private Texture tempTexture2;
    public Texture frameTexture2;
    public Texture backgroundFrameTexture2;
    public Texture backGroundTexture;
    public GUISkin bgSkin;
    public GUISkin skin;
    public GUISkin btnSkin;
    public GUISkin btnSkin2;
    public GUISkin incSkin;
    public GUISkin decSkin;
    public Font textFont;
    public int selGridInt;
    private bool bol;
    /// <summary>
    /// Index of the shown track, kept from 0 to 2 by the arrow buttons. It chooses the name, stats,
    /// image and lock check in DisplayTracks and the select button in OnGUI.
    /// </summary>
    private int counter2;
    /// <summary>
    /// Number of laps, kept between 1 and 4 by the buttons in DisplayTracks and saved to
    /// NumberofLap on each change.
    /// </summary>
    private int Lapcounter=0;

    public Texture trackTexture1;
    public Texture trackTexture2;
    public Texture trackTexture3;
    public TrackSelectMenu()
    {
        originalWidth = 1024.0f;
        originalHeight = 768.0f;
        selGridInt = 1;
    }

    //for track button
    public virtual void Start()
    {
        myFxSound = FindObjectOfType(typeof(FXSound)) as FXSound;
        selGridInt=1;

        // GetInt returns 0 for a missing key, so on a first run, or when 0 is stored, the lap
        // count becomes 3.
        if (PlayerPrefs.GetInt("NumberofLap")==0)
            PlayerPrefs.SetInt("NumberofLap",3);

        Lapcounter = PlayerPrefs.GetInt("NumberofLap");
        counter2 = PlayerPrefs.GetInt("SelectedTrack");
    }

    //for track button
    public virtual void Update()
    {
       
    }

    public virtual void OnGUI()
    {
        GUI.skin = skin;
        GUI.skin.font = textFont;

        // Same scaling as the other menus: an 800x600 screen gives (0.78125, 0.78125).
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        
        var svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

        GUI.skin = bgSkin;
        GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty);

        // Track 0 always gets the select button, while tracks 1 and 2 get it only when 2ndTrack or
        // 3rdTrack is 1. A counter2 outside 0 to 2 shows no select button.
        switch (counter2)
        {
            case 0:
                // RepeatButton is true on each frame it is held, and selectTracks loads MainMenu
                // on the first of them.
                if (GUI.RepeatButton(new Rect(scale.x + 530, scale.y + 660, selectBtnTexture.width, selectBtnTexture.height), selectBtnTexture))
                   selectTracks();
                  break;
            case 1:
                if (PlayerPrefs.GetInt("2ndTrack")==1)
                    if (GUI.RepeatButton(new Rect(scale.x + 530, scale.y + 660, selectBtnTexture.width, selectBtnTexture.height), selectBtnTexture))
                        selectTracks();
                    break;
            case 2:
                if (PlayerPrefs.GetInt("3rdTrack")==1)
                    if (GUI.RepeatButton(new Rect(scale.x + 530, scale.y + 660, selectBtnTexture.width, selectBtnTexture.height), selectBtnTexture))
                    selectTracks();
                break;
            }

        if (GUI.Button(new Rect(scale.x + 795, scale.y + 132, texture1.width, texture1.height), texture1, ""))
        {
            Application.LoadLevel("MainMenu");
            myFxSound.SendMessage("buttonPressed_Menu");
        }

        if (GUI.Button(new Rect(scale.x + 795, scale.y + 243, texture2.width, texture2.height), texture2, ""))
        {
            GameObject.Find("Startaps").SendMessage("showads");
            Application.LoadLevel("Car Garage");
            myFxSound.SendMessage("buttonPressed_Menu");
        }

       
        if(GUI.Button(new Rect(scale.x + 795, scale.y + 355, ctexture3.width, ctexture3.height),ctexture3,""))
        {
            selGridInt=2; 
            myFxSound.SendMessage("buttonPressed_Menu");
        }
        if(GUI.Button(new Rect(scale.x + 795, scale.y + 468, texture1.width, texture1.height),texture4,""))
        {
            GameObject.Find("Startaps").SendMessage("showads");

            Application.LoadLevel("Settings");
            myFxSound.SendMessage("buttonPressed_Menu");
        }
        if (GUI.RepeatButton(new Rect(scale.x + 794, scale.y + 677, exitBtnTexture.width - 5, exitBtnTexture.height), exitBtnTexture, ""))
            Application.Quit();


        if (GUI.Button(new Rect(scale.x + 795, scale.y + 580, texture1.width, texture1.height), texture5, ""))
        {
            Application.LoadLevel("Credits");
            myFxSound.SendMessage("buttonPressed_Menu");
        }
        if(selGridInt==1)
        texture3=ctexture3;
        else
        texture3=tempTexture2;
        GUI.Box(new Rect(scale.x, 0, backgroundFrameTexture2.width, backgroundFrameTexture2.height), backgroundFrameTexture2, GUIStyle.none);
        GUI.Box(new Rect(scale.x + 760, scale.y + 78, frameTexture2.width, frameTexture2.height), frameTexture2, GUIStyle.none);
        DisplayTracks();

        // The forward arrow hides on the last track and the back arrow on the first, and ShowNext
        // and ShowPrevious clamp again. Each arrow sets its own skin first because the skin
        // current at the Button call is what styles it.
        if (counter2 != 2)//forward
        {
            GUI.skin = btnSkin;
            if (GUI.Button(new Rect(scale.x + 700, scale.y + 390, 80, 90), string.Empty))
            {
                ShowNext();
                myFxSound.SendMessage("buttonPressed_SetCar");
            }
        }

        if (counter2 != 0)//backword
        {
            GUI.skin = btnSkin2;
            if (GUI.Button(new Rect(scale.x + 250, scale.y + 390, 80, 90), string.Empty))
            {
                ShowPrevious();
                myFxSound.SendMessage("buttonPressed_SetCar");
            }
        }

        GUI.matrix = svMat; // restore matrix
    }

    /// <summary>
    /// Shows the coin and win totals, the lap buttons and the panel for counter2. It switches
    /// GUI.skin several times along the way, and the arrows that OnGUI draws next set their own
    /// skins.
    /// </summary>
    public virtual void DisplayTracks()
    {
        GUI.Label(new Rect( scale.x + 900, scale.y + 15, 350, 200),  PlayerPrefs.GetInt("Toatal Coins").ToString());
        GUI.Label( new Rect(scale.x + 960 , scale.y + 60 , 350 , 200 ), "" + PlayerPrefs.GetInt("Race Wins"));

        if (!bol)
            bol = true;

        // The plus button shows only below 4 and the minus button only above 1. From 3, one plus
        // gives 4 and hides plus; from 2, one minus gives 1 and hides minus.
        if (Lapcounter < 4)//++
        {
            GUI.skin = incSkin;
            
            if (GUI.Button(new Rect(scale.x + 700, scale.y + 530, 50, 50), string.Empty))
            {
                Lapcounter++;
                PlayerPrefs.SetInt("NumberofLap", Lapcounter);
                myFxSound.SendMessage("buttonPressed_Settings");
            }
        }
        if (Lapcounter > 1)//--
        {
            GUI.skin = decSkin;
            if (GUI.Button(new Rect(scale.x + 645, scale.y + 530, 50, 50), string.Empty))
            {

                Lapcounter--;
                PlayerPrefs.SetInt("NumberofLap", Lapcounter);
                myFxSound.SendMessage("buttonPressed_Settings");

            }
        }


        switch (counter2)
        {
            case 0:
                GUI.Label(new Rect(scale.x + 35 ,scale.y + 157, 300, 50), "Mountain Valley");
                GUI.Label(new Rect(scale.x + 560 , scale.y + 530 , 20 , 50 ),PlayerPrefs.GetInt("NumberofLap").ToString());
                GUI.Label(new Rect(scale.x + 550 , scale.y + 577 , 20 , 50) , "4");
                GUI.Label(new Rect(scale.x + 540 , scale.y + 620 , 100 , 50), "2.05 Km");

                GUI.skin = skin;
                GUI.Box(new Rect(scale.x + 275, scale.y + 220, 450, 450),trackTexture1);
                break;
           case 1:
                GUI.Label(new Rect(scale.x + 35 ,scale.y + 157, 100, 50), "Desert");
                GUI.Label(new Rect(scale.x + 560, scale.y + 530 , 20 , 50 ),PlayerPrefs.GetInt("NumberofLap").ToString());
                GUI.Label(new Rect(scale.x + 550, scale.y + 577 , 50 , 50 ), "4");
                GUI.Label (new Rect(scale.x + 540, scale.y + 620,100,50),"3.5 Km");
                GUI.skin = skin;
                GUI.Box(new Rect(scale.x + 275 , scale.y + 190 , 420 , 420) , trackTexture2 ) ;

                // The lock overlay appears while the unlock flag is 0, and a missing key also
                // reads as 0.
                if (PlayerPrefs.GetInt("2ndTrack")==0)
                    GUI.DrawTexture(new Rect(scale.x + 350, scale.y + 220, 300, 165), lockedTexture);
                break;
             case 2:
                GUI.Label(new Rect(scale.x + 35,scale.y + 157,50,50), "City ");
                GUI.Label (new Rect(scale.x + 560 , scale.y + 530, 50 ,50 ),PlayerPrefs.GetInt("NumberofLap").ToString());
                GUI.Label (new Rect(scale.x + 550 , scale.y + 577, 50, 50 ), "4");
                GUI.Label (new Rect(scale.x +540 ,scale.y + 620,100,50),"4.5 Km");

                GUI.skin = skin;
                GUI.Box(new Rect(scale.x + 275, scale.y + 220, 450, 450),trackTexture3);
                if (PlayerPrefs.GetInt("3rdTrack")==0)
                    GUI.DrawTexture(new Rect(scale.x + 350, scale.y + 220, 300, 165), lockedTexture);
                isFrom3rdMap = true;

                break;
            }
    }

    public virtual void ShowNext()
    {
        if (counter2 < 2)//counter++
            counter2++;
    }
    public virtual void ShowPrevious()
    {
        if (counter2 > 0)//counter--
            counter2--;
    }
    /// <summary>
    /// Runs inside OnGUI from a RepeatButton, so the selector highlight is drawn within that GUI
    /// pass. It then saves Lapcounter and counter2, which Start restores next time, and loads
    /// MainMenu.
    /// </summary>
    public virtual void selectTracks()
    {
        myFxSound.SendMessage("buttonPressed_Select");
        GUI.DrawTexture(new Rect(scale.x + 542, scale.y + 665, sBtnSelector.width - 25, sBtnSelector.height - 8), sBtnSelector);

        PlayerPrefs.SetInt("NumberofLap",Lapcounter);
        PlayerPrefs.SetInt("SelectedTrack",counter2); 

        Application.LoadLevel("MainMenu");
    }
}
