/*
 * Draws the settings screen with Unity's immediate-mode GUI on a 1024x768 design canvas, which a
 * scale matrix stretches to the real screen. Start finds the Music and FXSound objects and calls
 * applyingSavedSettings, which restores the transmission choice and both volume bar widths from
 * PlayerPrefs. OnGUI then redraws from those fields on every call. The side buttons load other
 * scenes, and the minus and plus buttons go through progressBar_Dec and progressBar_Inc, with
 * isFromMusic choosing which bar moves. The transmission buttons write the choice back to
 * PlayerPrefs, and all sounds go out by SendMessage to the two found objects.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Linq;

[Serializable]
public class SettingsButton : MonoBehaviour
{
    private float originalWidth;
    private float originalHeight;
    private Vector3 scale;
    public Texture texture1;//Home BTN
    public Texture texture2;//Garage BTN
    public Texture texture3;//Track BTN
    public Texture texture4;//Setting BTN
    public Texture texture5;//Credits BTN
    public Texture ctexture4;//Selected Setting Btn
    public Texture exitBtnTexture;
    private Music myMusic;
    private FXSound myFxSound;
    private Texture tempTexture4;
    public Texture frameTexture2;
    public Texture backgroundframeTexture;
    public Texture backgroundFrameTexture2;
    public GUISkin skin;
    public GUISkin bgSkin;
    public Font textFont;

    public GUISkin updateSkin;
    public GUISkin plusSkin;
    public GUISkin minusSkin;


    public Texture progressBar_Music;
    public Texture progressBar_FX;

    private Texture set_Auto_Texture;

    private Texture set_Manual_Texture;

    private Texture set_Music_ON_Texture;

    private Texture set_Music_OFF_Texture;
    private Texture set_FX_ON_Texture;

    private Texture set_FX_OFF_Texture;

    public Texture transmission_select;
    public Texture transmission_unselect;

    public int selGridInt ;
    float slideValue = 0;
    bool kmhToggle = true;
    bool mphToggle = false;
    bool soundOnToggle = true;
    bool soundOffToggle = false;
    /// <summary>
    /// Widths in design pixels of the music and FX volume bars. Starting from the default 300, they
    /// stay between 0 and 300 in steps of 30, and each change is saved to PlayerPrefs.
    /// </summary>
    private int xForProgressBar_Music;
    private int xForProgressBar_FX;
    /// <summary>
    /// The music minus and plus buttons set this just before calling progressBar_Dec or
    /// progressBar_Inc, and those methods clear it. The FX buttons leave it false, so their calls
    /// fall through to the FX branch.
    /// </summary>
    private bool isFromMusic;

    public SettingsButton()
    {
        originalWidth = 1024.0f;
        originalHeight = 768.0f;
    }

    public virtual void Start()
    {

        // Both objects must exist in the loaded scene, because OnGUI calls SendMessage on them
        // when buttons are pressed, and FindObjectOfType gives null when none is found.
        myMusic = FindObjectOfType(typeof(Music)) as Music;
        myFxSound = FindObjectOfType(typeof(FXSound)) as FXSound;
        selGridInt = 1;

        // Manual starts selected. applyingSavedSettings overrides this unless both saved flags
        // exist and neither equals 1, in which case this default stays.
        set_Manual_Texture = transmission_select;
        set_Auto_Texture = transmission_unselect;

        set_Music_ON_Texture = transmission_select;
        set_Music_OFF_Texture = transmission_unselect;


        set_FX_ON_Texture = transmission_select;
        set_FX_OFF_Texture = transmission_unselect;

        //for setting btn
        applyingSavedSettings();

    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        // The font is set on this object's skin once it is the current one.
        GUI.skin = skin;
        GUI.skin.font = textFont;

        // Screen.width is an int but originalWidth is a float, so the fraction is kept; a 1280x720
        // screen gives a scale of (1.25, 0.9375).
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        
        var svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

        GUI.skin = bgSkin;
        GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty);

        // Positions add scale.x and scale.y to the design offsets, so on a 2048x1536 screen 795
        // becomes 797 before the matrix doubles it. Sizes come from each button's texture.
        if (GUI.Button(new Rect(scale.x + 795, scale.y + 132, texture1.width, texture1.height), texture1, ""))
        {
            Application.LoadLevel("MainMenu");
            myFxSound.SendMessage("buttonPressed_Menu");
        }

        if (GUI.Button(new Rect(scale.x + 795, scale.y + 243, texture2.width, texture2.height), texture2, ""))
        {
            // A GameObject named Startaps must be in the scene, since Find returns null otherwise
            // and SendMessage is called on the result.
            GameObject.Find("Startaps").SendMessage("showads");

            Application.LoadLevel("Car Garage");
            myFxSound.SendMessage("buttonPressed_Menu");
        }
        if (GUI.Button(new Rect(scale.x + 795, scale.y + 355, texture3.width, texture3.height), texture3, ""))
        {
            GameObject.Find("Startaps").SendMessage("showads");

            Application.LoadLevel("Tracks");
            myFxSound.SendMessage("buttonPressed_Menu");
        }
        
        if (GUI.Button(new Rect(scale.x + 795, scale.y + 468, texture1.width, texture1.height), ctexture4, ""))
        {
            selGridInt = 1;
            myFxSound.SendMessage("buttonPressed_Menu");
        }

        // RepeatButton is true on each frame the press is held, so Application.Quit runs as soon
        // as the exit button goes down.
        if (GUI.RepeatButton(new Rect(scale.x + 794, scale.y +677, exitBtnTexture.width - 5, exitBtnTexture.height), exitBtnTexture, ""))
            Application.Quit();


        if (GUI.Button(new Rect(scale.x + 795, scale.y + 580, texture1.width, texture1.height), texture5, ""))
        {
            Application.LoadLevel("Credits");
            myFxSound.SendMessage("buttonPressed_Menu");
        }
        if (selGridInt == 1)
            texture4 = ctexture4;
        else
            texture4 = tempTexture4;



        GUI.Box(new Rect(0, 0, backgroundframeTexture.width, backgroundframeTexture.height), backgroundframeTexture, GUIStyle.none);
        GUI.Box(new Rect(scale.x + 760, scale.y + 78, frameTexture2.width, frameTexture2.height), frameTexture2, GUIStyle.none);
        GUI.Label(new Rect(scale.x + 900, scale.y + 15, 350, 200), PlayerPrefs.GetInt("Toatal Coins").ToString());
        GUI.Label(new Rect(scale.x + 960, scale.y + 60, 350, 200), "" + PlayerPrefs.GetInt("Race Wins"));

        //=================for settings button==================
        GUI.DrawTexture(new Rect(scale.x + 98, scale.y + 440, xForProgressBar_Music, 20), progressBar_Music);
        GUI.DrawTexture(new Rect(scale.x + 98, scale.y + 514, xForProgressBar_FX, 20), progressBar_FX);

        GUI.skin = minusSkin;
        // For the music minus button, isFromMusic must be set before progressBar_Dec so that the
        // music width changes. VolumeDown_Music then goes to the Music object, while the click
        // sound goes to FXSound.
        if (GUI.Button(new Rect(scale.x + 30, scale.y + 430, 60, 48), " "))
        {
            isFromMusic = true;
            progressBar_Dec();
            myMusic.SendMessage("VolumeDown_Music");
            myFxSound.SendMessage("buttonPressed_Settings");

        }
        if (GUI.Button(new Rect(scale.x + 30, scale.y + 503, 60, 48), " "))
        {
            progressBar_Dec();
            myFxSound.SendMessage("VolumeDown_FX");
            myFxSound.SendMessage("buttonPressed_Settings");
        }

        GUI.skin = plusSkin;
        if (GUI.Button(new Rect(scale.x + 420, scale.y + 430, 60, 48), " "))
        {
            isFromMusic = true;
            
            progressBar_Inc();
            myMusic.SendMessage("VolumeUp_Music");
            myFxSound.SendMessage("buttonPressed_Settings");
        }
        if (GUI.Button(new Rect(scale.x + 420, scale.y + 503, 60, 48), " "))
        {
            progressBar_Inc();
            myFxSound.SendMessage("VolumeUp_FX");
            myFxSound.SendMessage("buttonPressed_Settings");
        }

        GUI.skin = updateSkin;
        GUI.skin.button.fontSize=20;
        GUI.DrawTexture(new Rect(scale.x + 40, scale.y + 270, 48, 36), set_Auto_Texture);
        GUI.DrawTexture(new Rect(scale.x + 370, scale.y + 270, 48, 36), set_Manual_Texture);

        if (GUI.Button(new Rect(scale.x + 100, scale.y + 270, 136, 36), "AutoMatic"))
        {
            myFxSound.SendMessage("buttonPressed_Settings");
            
            set_Auto_Texture = transmission_select;
            set_Manual_Texture = transmission_unselect;

            // Both flags are saved so that applyingSavedSettings can restore the markers. The
            // tranmission key stores 1 for automatic and 0 for manual.
            PlayerPrefs.SetInt("set_Auto_Texture", 1);
            PlayerPrefs.SetInt("set_Manual_Texture", 0);

            PlayerPrefs.SetInt("tranmission", 1);

        }
        if (GUI.Button(new Rect(scale.x + 430, scale.y + 270, 136, 36), "Manual"))
        {
            myFxSound.SendMessage("buttonPressed_Settings");
            
            set_Manual_Texture = transmission_select;
            set_Auto_Texture = transmission_unselect;

            PlayerPrefs.SetInt("set_Manual_Texture", 1);
            PlayerPrefs.SetInt("set_Auto_Texture", 0);

            PlayerPrefs.SetInt("tranmission", 0);
        }

        GUI.matrix = svMat; // restore matrix
    }
    /// <summary>
    /// Widens the chosen bar by 30 while it is under 300, so from 270 it reaches 300 and stays
    /// there. The width is saved even when unchanged, and the music branch clears isFromMusic,
    /// which the caller set.
    /// </summary>
    public virtual void progressBar_Inc()
    {
        if (isFromMusic)
        {
            if (xForProgressBar_Music < 300)
            xForProgressBar_Music += 30;

            PlayerPrefs.SetInt("xForProgressBar_Music",xForProgressBar_Music);

            isFromMusic = false;
        }
        else
        {
            if (xForProgressBar_FX < 300)
                xForProgressBar_FX += 30;

            PlayerPrefs.SetInt("xForProgressBar_FX", xForProgressBar_FX);
        }
    }
    /// <summary>
    /// Narrows the chosen bar by 30 while it is above 0, then clamps any negative result; a saved
    /// width of 10 goes to -20 and then to 0. The new width is saved each time.
    /// </summary>
    public virtual void progressBar_Dec()
    {
        if (isFromMusic)
        {
            if(xForProgressBar_Music>0)
            xForProgressBar_Music -= 30;

            if(xForProgressBar_Music<0)
                xForProgressBar_Music=0;

            PlayerPrefs.SetInt("xForProgressBar_Music", xForProgressBar_Music);

            isFromMusic = false;

        }
        else
        {
            if(xForProgressBar_FX>0)
            xForProgressBar_FX -= 30;

            if(xForProgressBar_FX<0)
                xForProgressBar_FX=0;

            PlayerPrefs.SetInt("xForProgressBar_FX", xForProgressBar_FX);

        }
    }

    /// <summary>
    /// Reads the transmission flags only when both keys exist, and if both equal 1 the manual check
    /// runs second and wins. Missing bar keys default to 300, a full bar, which is the top of the
    /// range progressBar_Inc allows.
    /// </summary>
    public virtual void applyingSavedSettings()
    {

        if (PlayerPrefs.HasKey("set_Auto_Texture") && PlayerPrefs.HasKey("set_Manual_Texture"))
        {
            if (PlayerPrefs.GetInt("set_Auto_Texture") == 1)
            {
                set_Auto_Texture = transmission_select;
                set_Manual_Texture = transmission_unselect;


            }
            if (PlayerPrefs.GetInt("set_Manual_Texture") == 1)
            {

                set_Manual_Texture = transmission_select;
                set_Auto_Texture = transmission_unselect;

            }
        
        }
        else
        {
            set_Manual_Texture = transmission_select;
            set_Auto_Texture = transmission_unselect;
            
        }

        //for progress_bar

        if(PlayerPrefs.HasKey("xForProgressBar_Music"))
            xForProgressBar_Music=PlayerPrefs.GetInt("xForProgressBar_Music");
        else
            xForProgressBar_Music=300;

        if (PlayerPrefs.HasKey("xForProgressBar_FX"))
            xForProgressBar_FX = PlayerPrefs.GetInt("xForProgressBar_FX");
        else
            xForProgressBar_FX = 300;




    }

    public virtual void Setting()
    {
        GUI.Label(new Rect((Screen.width - 200) / 2, 100, 200, 50), "Accelerometer Sensitivety");
        GUI.Label(new Rect((Screen.width - 200) / 2, 250, 200, 50), "Units");
        GUI.Label(new Rect((Screen.width - 200) / 2, 350, 200, 50), "Sound");

        slideValue = GUI.HorizontalSlider(new Rect((Screen.width - 370) / 2, 170, 300, 30), slideValue, 0.0f, 100.0f);

        if (GUI.RepeatButton(new Rect(90, 165, 48, 36), "+"))
            if (!(slideValue >= 100))
                slideValue = slideValue + 1;

        if (GUI.RepeatButton(new Rect(30, 165, 48, 36), "-"))
            if (!(slideValue <= 0))
                slideValue = slideValue - 1;

        // The returned state is not stored, so clicking the option that is already on returns
        // false and changes nothing, while clicking the other option switches both flags. Each
        // pair therefore always has one option selected.
        if (GUI.Toggle(new Rect(250, 300, 64, 36), kmhToggle, "Km/h"))
        {
            mphToggle = false;
            kmhToggle = true;


        }
        if (GUI.Toggle(new Rect(450, 300, 100, 36), mphToggle, "MPh"))
        {
            kmhToggle = false;
            mphToggle = true;
        }

        if (GUI.Toggle(new Rect(250, 400, 100, 36), soundOnToggle, "ON"))
        {
            soundOffToggle = false;
            soundOnToggle = true;
        }
        if (GUI.Toggle(new Rect(450, 400, 100, 36), soundOffToggle, "OFF"))
        {
            soundOnToggle = false;
            soundOffToggle = true;
        }
    }

    public virtual void Credits()
    {
    }

    /// <summary>
    /// Coroutine that shows the small Android activity indicator and yields once so a frame can
    /// pass. It then forces a garbage collection and loads the scene at build index 2.
    /// </summary>
    public virtual IEnumerator LoadLevelTwo()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
  
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0);
        System.GC.Collect();
        Application.LoadLevel(2);
    
    }
}
