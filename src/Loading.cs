using UnityEngine;
using System.Collections;

[System.Serializable]
public class Loading : MonoBehaviour {

	private float originalWidth = 2048.0f; //the normal screen resoloution that you need to show
	private float originalHeight = 1536.0f; //the normal screen resoloution that your icon need to show
	private Vector3 scale;
	
	private Music bg_Music;
	public static string levelName;
	public Font textFont;
    public GUISkin skin;
    public float timeDelay =0.01f;
	private bool levelRequested;

	// Use this for initialization
	public void Start () 
	{
		bg_Music = (Music)FindObjectOfType(typeof(Music));
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// A new coroutine starts every frame until the target level is fully streamed; the first
		// that finds it streamed loads it.
		if (!levelRequested) StartCoroutine_Auto (loadLevelAfterWait());	
		bg_Music.SendMessage("adjustVolume");
	}
	
	public IEnumerator loadLevelAfterWait()
	{
		// Progress reaches exactly 1 only when the level named by levelName is fully available.
		if(Application.GetStreamProgressForLevel(levelName)==1){
		levelRequested = true;
		yield return new WaitForSeconds(timeDelay);
		Application.LoadLevel(levelName);
		}
	}
	
	public void OnGUI()
	{
        GUI.skin = skin;
		GUI.skin.font = textFont;
		// The reference size is 2048x1536 here, so the label offsets are twice the garage's units.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		
		Matrix4x4 svMat = GUI.matrix; //save current matrix
		
		//substitute matrix - only scale is altered from standart
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		GUI.skin.label.fontSize =80;
		
		GUI.Label(new Rect(scale.x+1560,scale.y+1420, 1000,1000),"Loading");
		
		GUI.matrix = svMat;
	}
	
	
}
