/*
 * Loads the level picked by the saved "level" preference in the background while showing
 * connecting messages, and holds the new scene back until those messages finish. Start launches
 * both coroutines. The load sets finished, Update then starts Connected, and Connected sets
 * loaded, which lets the load coroutine activate the scene. Once loading reaches 0.9, activation
 * comes about three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]

//Derived from MonoBehaviours
public class Loading: MonoBehaviour
{
    public AsyncOperation async;
    public GameObject dial;
    public GameObject dial2;
    public GameObject online;

    private bool finished = false;
    private bool cour = false;
    private bool loaded = false;
    private float level;

    public virtual IEnumerator Start()
    {
        StartCoroutine(Connecting());
        level = PlayerPrefs.GetFloat("level");

        // Values outside 1 to 8 match no branch, so nothing loads, finished never becomes true and
        // the connecting message stays up.
        if(level == 1)
            yield return StartCoroutine(LoadLevelWithProgress("Viking"));
        if(level == 2)
            yield return StartCoroutine(LoadLevelWithProgress("Plant"));
        if(level == 3)
            yield return StartCoroutine(LoadLevelWithProgress("Ninja"));			
        if(level == 4)
            yield return StartCoroutine(LoadLevelWithProgress("Frozen"));
        if(level == 5)
            yield return StartCoroutine(LoadLevelWithProgress("Stone"));
        if(level == 6)
            yield return StartCoroutine(LoadLevelWithProgress("Burning"));
        if(level == 7)
            yield return StartCoroutine(LoadLevelWithProgress("Metal"));
        if(level == 8)
            yield return StartCoroutine(LoadLevelWithProgress("Ghost"));
        
    }

    public virtual void Update()
    {
        // Connected sets cour on its first line, which runs before StartCoroutine returns, so it
        // is started only once.
        if(finished == true && cour == false)
            StartCoroutine(Connected());
    }
    public virtual IEnumerator LoadLevelWithProgress (string levelToLoad)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(levelToLoad);
        // While activation is held back, progress stops at 0.9 and isDone stays false, so the loop
        // keeps polling until loaded is set.
        async.allowSceneActivation = false;
        while (async.isDone == false)
        {
            if(!(async.progress < 0.9f))
                finished = true;
            if(loaded == true)
                async.allowSceneActivation = true;
            yield return null;
        }
    }
    
    //Coroutine to Show Server Connecting Message
    public virtual IEnumerator Connecting()
    {
        yield return new  WaitForSeconds(0.500f);
        dial.SetActive(true);
    }
    
    //Coroutine to Show Server Connected Message
    public virtual IEnumerator Connected()
    {
        cour = true;
        yield return new WaitForSeconds(1);
        dial.SetActive(false);
        dial2.SetActive(true);
        online.SetActive(true);
        yield return new  WaitForSeconds(2);
        PlayerPrefs.SetFloat("musicPlaying",0);
        loaded = true;
    }
}
