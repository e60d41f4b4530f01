using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class LanguageManager : MonoBehaviour 
{
	// Attributes from GUI
	public enum Languages
	{
		English = 0,
		Spanish,
		Size
	}
	
	// Private attributes
	private Languages mActualLanguage;   //holds the language
	public string EnglishFile = "English";
	public string SpanishFile = "Spanish";
	
	//this holds all our localized text
	private Hashtable mData = new Hashtable();  //HAshtable es como el map
	
	    

	// Use this at initialization
    void Start() 
    {
        Debug.Log("Restart");
        string language = PlayerPrefs.GetString("language", "en");
        Debug.Log("LanguagePref: " + language);
        switch(language)
        {
        	case "es":
        		LoadLanguage(Languages.Spanish);
        		break;
        	default:
				LoadLanguage(Languages.English);
        		break;
        }

    }
    
    void Awake()
	{
		Debug.Log("Restart 2");
	}
	
	// Use this for reloading and resettings at new levels
	void Reset()
	{
		Debug.Log("Reset dictionary");
		LoadLanguage(Languages.Spanish);
	}
    	
    // load a language sheet given a new a language
	public void LoadLanguage(Languages lan)
	{
       	mActualLanguage = lan; // set the language
       	string url = "Languages/";
       	switch(lan)
       	{
       		case Languages.English:
       		    url += EnglishFile;
       			break;
       		case Languages.Spanish:
 		       url += SpanishFile;
       			break;
       	}
       	Debug.Log("File:  " + url);

		//retrieves our language sheet as a textasset
		var t  = Resources.Load(url, typeof(TextAsset)) as TextAsset;
       	
		//clears hash if there is old data
		mData.Clear();

		// Resources.Load returns null when the sheet is missing, so a wrong file name fails here
		// on t.text.
		var reader = new StringReader(t.text);
		// reads first line
		string line = reader.ReadLine();
		
		int count = 0;
		
		//starts going through each line
		while (line != null)
		{
			
			// A line without a tab makes IndexOf return -1 and Substring throw, so every line of
			// the sheet, blank ones included, needs a key and a tab.
			int tabIndex = line.IndexOf("\t");  //tabs separate columns
			
			//stores the key in the this section
			var key = line.Substring(0, tabIndex);
			//stores the rest of the line as the data, adding 1 to tab so it wont include the tab and wont fire off more functions like \n
			var data = line.Substring(tabIndex+1);

			//replaces our special characters with the equivalent
			data = data.Replace("\\n", "\n");
			// All double quotes are stripped, so translated text can never show a quote mark.
			data = data.Replace("\"", "");

			//adds it to the hashtable
			mData.Add(key, data);
			
			line = reader.ReadLine();
			
			count++;
		}

		// Kept for the next run; Start reads it back.
		PlayerPrefs.SetString("language", lan == Languages.Spanish ? "es" : "en");
	}
	
	public void LoadNextLanguage()
	{
		// Steps through the enum in order and wraps at Size, e.g. Spanish (1) + 1 = Size (2),
		// which becomes English (0).
		mActualLanguage =  (Languages)((int)mActualLanguage + 1);
		if (mActualLanguage == Languages.Size)
			mActualLanguage = Languages.English;
		LoadLanguage(mActualLanguage);
	}
	
	public Languages GetLoadedLanguage()
	{
		return mActualLanguage;
	}

    //method to retrieve text from hastable
    //accepts a key and returns some string of words  
    //get text in the loaded language
    public string GetText(string key)
    {
        // A missing key shows the key itself on screen, which keeps the screen readable without a
        // translation.
        if (!mData.Contains(key))
        {
        	Debug.Log("Key: " + key + " NOT FOUND");
            return key;
        }

        return mData[key] as string;  // trick to return a string instead of a tupe
    }
}
