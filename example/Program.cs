// The start: does the Unity engine's part for the menu scene, then takes one action a line from
// standard input and prints what the screen shows after each.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene by hand and maps text actions onto the menu's methods, so the console loop
/// stands in for button presses.
/// </summary>
public static class Menu
{
    /// <summary>
    /// Static so Main's status line can read the play label; every Build replaces it with the new
    /// scene's text.
    /// </summary>
    public static Text playText;

    // Loads scene 0 and creates what the menu scene holds, then runs the menu's Start.
    public static playScript Build()
    {
        SceneManager.LoadScene(0);
        // Tagged "music" because Main and the tests find this object through
        // FindGameObjectWithTag.
        GameObject music = new GameObject("music");
        music.tag = "music";
        music.AddComponent<AudioSource>().Play();
        music.AddComponent<MusicClass>();
        playText = new GameObject("btnPlay").AddComponent<Text>();
        playScript menu = new GameObject("menu").AddComponent<playScript>();
        menu.Panel1 = new GameObject("Panel1");
        menu.Panel2 = new GameObject("Panel2");
        // Panel2 starts hidden, so the status line reads "[menu]" until the custom screen is
        // shown.
        menu.Panel2.SetActive(false);
        menu.txtSeed = new GameObject("txtSeed").AddComponent<Text>();
        menu.txtWidth = new GameObject("txtWidth").AddComponent<Text>();
        menu.txtHeight = new GameObject("txtHeight").AddComponent<Text>();
        menu.txtKeys = new GameObject("txtKeys").AddComponent<Text>();
        menu.btnMute = new GameObject("btnMute").AddComponent<Button>();
        // The sprites are named so the status line can print which one the mute button holds; it
        // starts with the unmute image.
        menu.imgMute = new Sprite { name = "imgMute" };
        menu.imgUnMute = new Sprite { name = "imgUnMute" };
        menu.btnMute.gameObject.AddComponent<Image>().sprite = menu.imgUnMute;
        // Start is sent only after every field above is assigned, so it runs on the finished menu.
        menu.gameObject.SendMessage("Start");
        return menu;
    }

    public static void Act(playScript menu, string line)
    {
        // At most two parts, the action word and the untouched rest: "go tree,30,25,4" gives "go"
        // and "tree,30,25,4". A word with no case does nothing.
        string[] words = line.Split(' ', 2);
        switch (words[0])
        {
            case "play": new GameObject("loader").AddComponent<load>().gameObject.SendMessage("Start"); break;
            case "custom": menu.showCustomScreen(); break;
            case "back": menu.hideCustomScreen(); break;
            case "go":
                // The appended commas guarantee four fields: a bare "go" yields four empty
                // strings, and "s,20,,3" yields s, 20, empty, 3.
                string[] fields = ((words.Length > 1 ? words[1] : "") + ",,,").Split(',');
                menu.txtSeed.text = fields[0];
                menu.txtWidth.text = fields[1];
                menu.txtHeight.text = fields[2];
                menu.txtKeys.text = fields[3];
                menu.goCustom();
                break;
            case "mute": menu.mute(); break;
            case "quit": menu.quitGame(); break;
        }
    }

    public static void Main()
    {
        playScript menu = Build();
        string line;
        // Ends at end of input or once quitting clears Application.isPlaying.
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            try
            {
                // Rebuilding replaces the reference, so later actions reach the new menu.
                if (line == "menu") menu = Build();
                else Act(menu, line);
            }
            catch (Exception e)
            {
                // The engine logs an exception thrown by a script and goes on.
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            // Printed after every line, even an unknown action or one that threw.
            Console.WriteLine((menu.Panel2.activeSelf ? "[custom level]" : "[menu]") + " " + playText.text
                + " | mute button: " + menu.btnMute.GetComponent<Image>().sprite.name
                + " | music " + (GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>().isPlaying ? "playing" : "stopped"));
        }
    }
}
