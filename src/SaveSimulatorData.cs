/*
 * Records simulation results in a tab-separated text file. Start writes a header only when the
 * file does not exist, and every later write appends to the file. AddScoresToFile adds one row
 * with the room name from ScrollSystem4LevelUnlock and the player's current statistics from
 * MasterDataSaver. simulatorScript calls it after a level-up.
 */
using UnityEngine;

using System;
using System.IO;

public class SaveSimulatorData : MonoBehaviour
{
	
    /// <summary>
    /// A relative path, resolved against the process's working directory.
    /// </summary>
    static string path = "MyTest.txt";

    private int val = 20000;

    void Start()
    {
        // An existing file is left untouched, so rows from earlier runs are kept.
        if (!File.Exists(path))
        {
            string title = "Room" + "\t" + "\t" + "level" + "\t" + "Xp" + "\t"  + "Played" + "\t" + "Bingoed" + "\t" + "BTicket" + "\t" +
                "Keys" +
                "\t" + "Coins" + "\t"  + "Gems" + "\t" + "Power" + "\t" + Environment.NewLine;

           
            File.WriteAllText(path, title);

        }
    }
	
	public void  AddTextToFile()
	{
		int testLevel = 2;
		int i_Cards = 2000;
		
		int loopcount = 2000000;

		
		string title = "\t" + "Roomlevel" +  "\t" +"Xp"   +"\t" + "Played" + "\t" + "Bingoed" + "\t" + "BTicket" + "\t" +
			"Keys" +
				"\t" + "Coins" +"\t" + "Gems" + "\t"+ "Power" + "\t" + Environment.NewLine;
		
		File.AppendAllText(path, title);
		
		 title = "\t"  +"Rle" + "\t" + "Xps"+ "\t"  + "Play" + "\t" + "Bingo" + "\t" + "Ticket" + "\t" +
			"Keysghj"+ "\t" + "Coinsnnn"+ "\t" + "Gemsmmnni"+  "\t" + "Powermnkji"+ "\t"+  Environment.NewLine;
		
		File.AppendAllText (path, title);
	}
	

	public static void AddScoresToFile ()
	{
		
		// The double tab after the room name matches the "Room" header followed by two tabs.
		// boostsUsed follows Power as the last column.
		string data4txtFile = "" +ScrollSystem4LevelUnlock.levelName + "\t" + "\t" +
			 MasterDataSaver.level  +"\t" +
				MasterDataSaver.nXps +  "\t" +
				MasterDataSaver.cardsPlayed + "\t" +
				MasterDataSaver.cardBingoed + "\t" + 
				MasterDataSaver.nBingoTickets +"\t" + 
				MasterDataSaver.nKeys +"\t" + 
				MasterDataSaver.nCoins + "\t" + 
				MasterDataSaver.nGems + "\t" + 
				MasterDataSaver.nPowerUps   + "\t" + 
				MasterDataSaver.boostsUsed + "\t" + Environment.NewLine;

			
		File.AppendAllText(path, data4txtFile);

	}
}
