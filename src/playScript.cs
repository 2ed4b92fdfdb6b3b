/*
 * Drives the main menu: Start restores the mute state, shows a finish notice once, and copies the
 * saved level's seed, size and key count from a comma-separated text resource into the *_FIX
 * PlayerPrefs keys. The custom screen lets the player enter those values instead; goCustom
 * validates them, overwrites the same keys, sets customSeed and loads scene 1. Messages appear as
 * Android toasts posted to the UI thread.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class playScript : MonoBehaviour {
    public string[] dataLines;
    /// <summary>
    /// Static and public, so it is reachable without a reference to this component; each Start
    /// rebuilds it.
    /// </summary>
    public static string[][] dataPairs;
    public class test
    {
        public int lvlId { get; set; }
        public string lvlSeed { get; set; }
        public int lvlWidth { get; set; }
        public int lvlHeight { get; set; }
    }
    
    public GameObject Panel1;
    public GameObject Panel2;
    public Text txtSeed;
    public Text txtWidth;
    public Text txtHeight;
    public Text txtKeys;
    public Button btnMute;
    public Sprite imgMute;
    public Sprite imgUnMute;
    
    AndroidJavaObject currentActivity;


    private void Start()
    {
        if (!PlayerPrefs.HasKey("mute"))
        {
            PlayerPrefs.SetInt("mute", 0);
        }
        if (PlayerPrefs.GetInt("mute") == 1)
        {
            btnMute.GetComponent<Image>().sprite = imgMute;
            GameObject.FindGameObjectWithTag("music").GetComponent<MusicClass>().StopMusic();
        }
        // A finish notice is shown once, then cleared so returning to the menu again does not
        // repeat it.
        if (PlayerPrefs.GetInt("lvlFinish") == 1)
        {
            MyShowToastMethod("Level Finished!");
            PlayerPrefs.SetInt("lvlFinish", 0);
        }

        // Cleared on every menu start, so the stored values come from the level table unless
        // goCustom sets it to 1 again.
        PlayerPrefs.SetInt("customSeed", 0);

        // The zaa key marks that first-run setup was done; progress starts at level index 0.
        if (!PlayerPrefs.HasKey("zaa"))
        {
            PlayerPrefs.SetInt("zaa", 1);
            PlayerPrefs.SetInt("lvl", 0);
            PlayerPrefs.SetInt("firstTime", 1);
            Debug.Log("First Timer");
        }

        GameObject bt = GameObject.Find("btnPlay");
        Text t = bt.GetComponentInChildren<Text>();
        // lvl is zero-based, so a stored 0 is shown as level 1.
        t.text = "P lay - L v l: " + (PlayerPrefs.GetInt("lvl") + 1);



        //READ TEXT 
        TextAsset txt = (TextAsset)Resources.Load("lvls", typeof(TextAsset));
        // Splits on the newline character; each line becomes one level row.
        dataLines = txt.text.Split("\n" [0]); 
        dataPairs = new string[dataLines.Length][]; 

        int row = 0; 
        foreach(string line in dataLines)
        {
            dataPairs[row++] = line.Split("," [0]); 
        }


        // The saved level picks the row; fields 1 to 4 hold seed, width, height and keys. A row
        // "0,abc,20,30,3" stores seed abc, width 20, height 30, keys 3; int.Parse throws on a
        // non-numeric field.
        PlayerPrefs.SetString("seed_FIX", dataPairs[PlayerPrefs.GetInt("lvl")][1]);
        PlayerPrefs.SetInt("width_FIX", int.Parse(dataPairs[PlayerPrefs.GetInt("lvl")][2]));
        PlayerPrefs.SetInt("height_FIX", int.Parse(dataPairs[PlayerPrefs.GetInt("lvl")][3]));
        PlayerPrefs.SetInt("keys_FIX", int.Parse(dataPairs[PlayerPrefs.GetInt("lvl")][4]));


        Debug.Log(PlayerPrefs.GetString("seed_FIX"));
        Debug.Log(PlayerPrefs.GetInt("width_FIX"));
        Debug.Log(PlayerPrefs.GetInt("height_FIX"));
        Debug.Log(PlayerPrefs.GetInt("keys_FIX"));

        


    }

    public void showCustomScreen()
    {

        Panel1.SetActive(false);
        Panel2.SetActive(true);
        
    }

    public void hideCustomScreen()
    {

        Panel1.SetActive(true);
        Panel2.SetActive(false);

    }

    public void goCustom()
    {


        // ok gathers the result of every check instead of returning early, so each failing field
        // shows its own toast in one press.
        int ok = 1;

        if (txtSeed.text == string.Empty)
        {
            MyShowToastMethod("Seed cannot be null!");
            ok = 0;
        }
        if (txtHeight.text == string.Empty)
        {
            MyShowToastMethod("Height must be set!");
            ok = 0;
        }
        else
        {
            // Text that is not a number, or too large for an int, fails the range check too.
            if (!int.TryParse(txtHeight.text, out int height) || height < 15 || height > 200)
            {
                MyShowToastMethod("Height must bet between 15 and 200!");
                ok = 0;
            }
        }
        if (txtWidth.text == string.Empty)
        {
            MyShowToastMethod("Width must be set!");
            ok = 0;
        }
        else
        {
            if (!int.TryParse(txtWidth.text, out int width) || width < 15 || width > 200)
            {
                MyShowToastMethod("Width must bet between 15 and 200!");
                ok = 0;
            }
        }
        if (txtKeys.text == string.Empty)
        {
            MyShowToastMethod("# Keys must be set!");
            ok = 0;
        }
        else
        {
            if (!int.TryParse(txtKeys.text, out int keys) || keys < 1 || keys > 15)
            {
                MyShowToastMethod("# keys must be between 1 and 15!");
                ok = 0;
            }
        }

        if (ok == 1)
        {
            // Runs only when every check passed, so the int.Parse calls below cannot throw;
            // customSeed 1 marks these values as player-entered rather than taken from the table.
            PlayerPrefs.SetInt("customSeed", 1);
            PlayerPrefs.SetString("seed_FIX", txtSeed.text);
            PlayerPrefs.SetInt("width_FIX", int.Parse(txtWidth.text));
            PlayerPrefs.SetInt("height_FIX", int.Parse(txtHeight.text));
            PlayerPrefs.SetInt("keys_FIX", int.Parse(txtKeys.text));

            SceneManager.LoadScene(1);
        }
               

    }

	// Update is called once per frame
	void Update () {
	
	}

    public void MyShowToastMethod(string toastString)
    {
        showToastOnUiThread(toastString);
    }
    /// <summary>
    /// Android UI calls must run on the UI thread, so each runnable keeps its own text and builds
    /// the toast there.
    /// </summary>
    private void showToastOnUiThread(string toastString)
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        // Kept in the field because showToast runs later on the UI thread and needs it to fetch
        // the application context.
        currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => showToast(toastString)));
    }
    private void showToast(string toastString)
    {
        Debug.Log("Running on UI thread");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
        // Builds a short-duration toast from the application context and a Java string copy of the
        // text.
        AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
        toast.Call("show");
    }

    public void quitGame()
    {
        Application.Quit();
    }


    public void mute()
    {
        // Switches the saved flag, the button sprite and playback together so the three stay in
        // step.
        if (PlayerPrefs.GetInt("mute") == 0)
        {
            btnMute.GetComponent<Image>().sprite = imgMute;
            PlayerPrefs.SetInt("mute", 1);
            GameObject.FindGameObjectWithTag("music").GetComponent<MusicClass>().StopMusic();
        }
        else
        {
            btnMute.GetComponent<Image>().sprite = imgUnMute;
            PlayerPrefs.SetInt("mute", 0);
            // PlayMusic does nothing if the track is already playing, so unmuting never restarts
            // it.
            GameObject.FindGameObjectWithTag("music").GetComponent<MusicClass>().PlayMusic();
        }
    }



}
