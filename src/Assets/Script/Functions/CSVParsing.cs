// Simple language manager.
// this container loads its data from csv container and hold it as a static variable. so you can access the values anywhere you want.

using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;


/// <summary>
/// Loads the language table and the sound list from CSV assets into static fields read by other
/// scripts.
/// </summary>
public class CSVParsing : MonoBehaviour
{



    public TextAsset                csvFile; // Reference of CSV file
    public TextAsset                soundCSVFile; // Reference of CSV file
    public           UnityEngine.UI.Text contentArea; // to which place of the screen the data to be printed

    //======================================================================
    // manages languages .
    // All loaded datas are stored in languageList container.
    // first line of the languageList gives the list of languages.

    static  public List<List<string>> languageList = new List<List<string>>();

    /// <summary>
    /// Holds every field of the sound CSV in file order, so a script's index into it picks its
    /// clip; reordering the file changes which sound each index plays.
    /// </summary>
    public static  ArrayList  soundList ;
     
   
    public static   List<string>  sublist ;
    
    

    public  int lang = 1;
    private char lineSeperater = '\n';                              // It defines line seperate character
    private char fieldSeperator = ';';  // It defines field seperate char

    void Start()
    {

        // Only soundList is recreated; languageList is static and is not cleared here, so rows
        // from an earlier load stay in it.
        soundList = new ArrayList();

        readData();
        readSoundData(); // read sound data
    }
    /// <summary>
    /// Each line becomes one row of fields split on ';', with no quoting, so a field cannot itself
    /// contain ';'. A trailing newline yields an empty last line that is still added and counted.
    /// </summary>
    void readData()
    {
        String[] tableLines = csvFile.text.Split(lineSeperater);// separate the data file lines

        foreach (var tableLine in tableLines)
        {

             sublist  = new List<string>();// we are gonna store our data in this container
            
            string[] tableFields = tableLine.Split(fieldSeperator); // separate the fields of the line

            foreach (var tableField in tableFields)
            {
               sublist.Add(tableField);
            }
            
            
            languageList.Add(sublist);

            lang++;

        }

        // lang starts at 1 and grows once per line, so TotalLang is line count minus one. For
        // example, 4 lines give lang 5 and TotalLang 3.
        PlayerPrefs.SetInt("TotalLang", lang - 2);


    }

   


    void readSoundData()
    {
        String[] tableLines = soundCSVFile.text.Split(lineSeperater);// separate the data file lines

        foreach (var tableLine in tableLines)
        {

          string[] tableFields = tableLine.Split(fieldSeperator); // separate the fields of the line

            foreach (var tableField in tableFields)
            {



                // Entries are stored as strings in a non-generic ArrayList, so callers read them
                // back with ToString().
                soundList.Add( String.Empty + tableField);


            }

         
        }


    }

    public void ShowData()
    {

        // Assumes rows 0 and 1 each have at least 30 fields, otherwise the indexer throws
        // ArgumentOutOfRangeException.
        for (int i = 0; i < 30; i++)
        {
            Debug.Log("i ="+i+" " + languageList[0][i]);
            Debug.Log(String.Empty + languageList[1][i]);

        }
    }

    static string getPath()
    {
        return Application.dataPath;
    }

    // Falling back to a local store
    static string GetiPhoneDocumentsPath()
    {
        // Your game has read+write access to /var/mobile/Applications/XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX/Documents
        // Application.dataPath returns                              ./Applications/XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX/MyApp.app/Data

        // Strip "/Data" from path
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        // Strip application name
        path = path.Substring(0, path.LastIndexOf('/'));
        // For example, "/x/App.app/Data" becomes "/x/App.app", then "/x", then "/x/Documents". A
        // dataPath shorter than 5 characters or without '/' makes Substring throw.
        return path + "/Documents";
    }


}
