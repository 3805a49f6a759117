using UnityEngine;
using UnityEngine.SceneManagement;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using System;
using UnityEngine.Events;
using DG.Tweening;


public class MasterDataSaver : MonoBehaviour
{
	public static int level = 1;
	public static int nGems = 50;
	public static int nCoins = 2000;
	public static int nBingoTickets= 100;
	public static int nKeys = 35;
	public static int nPowerUps = 35;
	public static int singleDaub = 7;
	public static int doubleDaub = 7;
	public static int instantBingo = 7;
	public static int coinBoost = 7;
	public static int doubleXp = 3;
	public static int treasureChest = 7;

	public static string PlayFabId;
	public static bool isPlayFabLoggedIn;

	public static int cardBingoed = 0; 
	public static int daubs = 0; 
	public static int cardsPlayed = 0;
	public static int boostsUsed; // powerup used
	public static int nXps;
	public static string bonusConsumeDateTimeAsStr;
	public static string purchaseInfo = string.Empty;

	public static string collWashington = string.Empty;
	public static string collNewYorkCity = string.Empty;
	public static string collBangkok = string.Empty;
	public static string collLondon = string.Empty;
	public static string collParis = string.Empty;
	public static string collRome = string.Empty;
	public static string collTokyo = string.Empty;
	public static string collMiami = string.Empty;
	public static string collVenice = string.Empty;
	public static string collRio = string.Empty;
	public static string collMoscow = string.Empty;
	public static string collSydney = string.Empty;
	public static string collSanFrancisco = string.Empty;
	public static string collSpain = string.Empty;
	public static string collLA = string.Empty;
	public static string collBerlin = string.Empty;
	public static string collGreece = string.Empty;
	public static string collChina = string.Empty;
	public static string collUSA = string.Empty;
	public static string collVegas = string.Empty;

	public static string collHalloween = string.Empty;
	public static string collSpooky = string.Empty;
	public static string collForbidden = string.Empty;
	public static string collTheOcean = string.Empty;
	public static string collWildWest = string.Empty;
	public static string collTreasureChest = string.Empty;
	public static string collChristmas = string.Empty;
	public static string collSeaside = string.Empty;
	public static string collWoodland = string.Empty;
	public static string collOceansDepth = string.Empty;
	public static string collCowboysLure = string.Empty;
	public static string collSantasStockings = string.Empty;
	public static string collSurreal = string.Empty;
	public static string collBeachHoliday = string.Empty;
	public static string collCandyland = string.Empty;
	public static string collTheJungle = string.Empty;
	public static string collSugarCoated = string.Empty;
	public static string collAmusementPark = string.Empty;
	public static string collWizardsDen= string.Empty;

	public static string spRoomPro = string.Empty;
	public static string clRoomPro = string.Empty;

	public static MasterDataSaver univesalMasterDataSaverObj;

	void Awake()
	{
		//Checking if the shared instance is already initialized
		if (univesalMasterDataSaverObj != null)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			DontDestroyOnLoad (gameObject); //Makes it not destroy when we load other scenes
			//initialize the shared instance with current script
			univesalMasterDataSaverObj = gameObject.GetComponent<MasterDataSaver> ();
		}
	}


	void Start()
	{
		loadDataFromPlayerPref ();
		EnsurePropervalue ();
	}

	private static void SetRoomProgress()
	{
		if (spRoomPro == null || spRoomPro.Length < 1)
			return;

		ScrollSystem4LevelUnlock.spRoomProgressList = new List<int>(Array.ConvertAll(spRoomPro.Split('-'), delegate(string s)
			{
				return Convert.ToInt32(s);
			}));
		ScrollSystem4LevelUnlock.clRoomProgressList = new List<int>(Array.ConvertAll(clRoomPro.Split('-'), delegate(string s)
			{
				return Convert.ToInt32(s);
			}));
	}

	private static void UpdateRoomProgress()
	{

		spRoomPro = string.Join("-", (new List<int>(ScrollSystem4LevelUnlock.spRoomProgressList).ConvertAll(delegate(int i)
			{
				return i.ToString();
			})).ToArray());
		clRoomPro = string.Join("-", (new List<int>(ScrollSystem4LevelUnlock.clRoomProgressList).ConvertAll(delegate(int i)
			{
				return i.ToString();
			})).ToArray());
	}

	public static void UpdateVirtualCurrency (string currencyName, int amount)
	{
		if (PlayFabClientAPI.IsClientLoggedIn () == false) 
		{
			LoginToPlayFab ();
			return;
		}

		AddUserVirtualCurrencyRequest request = new AddUserVirtualCurrencyRequest { VirtualCurrency = currencyName, Amount = amount };

		PlayFabClientAPI.AddUserVirtualCurrency(request, 
			(ModifyUserVirtualCurrencyResult res) => 
			{
				Debug.Log("User VC updated.");
			},
			(PlayFabError error) => 
			{
				Debug.Log("VC update problem." + error);
                if (error.Error == PlayFabErrorCode.NotAuthenticated)
                {
                    Debug.Log("ErrorCode: " + error.Error.ToString());
                    LoginToPlayFab();
                }
                
			}
		);		
	}

    public static void UpdateAnalyticsLB(int cardPlayedthisRound) // ranking
	{
        if (PlayFabClientAPI.IsClientLoggedIn() == false)
		{
			LoginToPlayFab ();
			return;
		}


		UpdatePlayerStatisticsRequest request = new UpdatePlayerStatisticsRequest();
		request.Statistics = new List<StatisticUpdate>();

        request.Statistics.Add(new StatisticUpdate { StatisticName = "level", Value = level }); // static
        request.Statistics.Add(new StatisticUpdate { StatisticName = "bingoTicket", Value = (9999 - nBingoTickets) }); // less is better
        request.Statistics.Add(new StatisticUpdate { StatisticName = "cardPlayed", Value = cardPlayedthisRound });
        request.Statistics.Add(new StatisticUpdate { StatisticName = "key", Value = nKeys });


		PlayFabClientAPI.UpdatePlayerStatistics(request,
			(UpdatePlayerStatisticsResult res) => 
			{
				Debug.Log("PlayerStat updated.");
			},
			(PlayFabError error) => 
			{
				Debug.Log("PlayerStat update problem." + error);
                if (error.Error == PlayFabErrorCode.NotAuthenticated)
                {
                    Debug.Log("ErrorCode: " + error.Error.ToString());
                    LoginToPlayFab();
                }
			}
		);		
	}

	public static void LoginToPlayFab() 
	{
		Debug.Log("entering ...LoginToPlayFab");
        
        if (PlayFabClientAPI.IsClientLoggedIn() == true)
        {
            return;
        }

		LoginWithCustomIDRequest request = new LoginWithCustomIDRequest()
		{
			CreateAccount = true,
			CustomId = SystemInfo.deviceUniqueIdentifier
		};

		PlayFabClientAPI.LoginWithCustomID (request, 
			(LoginResult result) => 
			{
				PlayFabId = result.PlayFabId;
				Debug.Log("Got PlayFabID: " + PlayFabId);
				isPlayFabLoggedIn = true;
				if(result.NewlyCreated)
				{
					Debug.Log("(new account)");
					SaveUserDataToPlayFab();
				}
				else
				{
					Debug.Log("(existing account)");
					if(SceneManager.GetActiveScene().name == "logIn" || SceneManager.GetActiveScene().name == "splashScreen")
					{
						GetUserDataFromPlayFab();
					}
				}
			},
			(PlayFabError error) => 
			{
				isPlayFabLoggedIn = false;
				Debug.Log("Error logging in player with custom ID:");
				Debug.Log(error.ErrorMessage);
				if(SceneManager.GetActiveScene().name == "logIn" || SceneManager.GetActiveScene().name == "splashScreen")
				{
					#if UNITY_ANDROID || UNITY_IOS
					Handheld.StopActivityIndicator();
					#endif
					SceneManager.LoadScene("Lobby");
				}
			}
		);

		Debug.Log("exiting ...LoginToPlayFab");
	}

	// don't call every single change
	public static void UpdateDisplayName(string displayName, UnityAction<UpdateUserTitleDisplayNameResult> callback = null){
		if(displayName.Length > 2 && displayName.Length < 21)
		{
			UpdateUserTitleDisplayNameRequest request = new UpdateUserTitleDisplayNameRequest();
			request.DisplayName = displayName;
			PlayFabClientAPI.UpdateUserTitleDisplayName(request,
				(UpdateUserTitleDisplayNameResult result) =>
				{
					Debug.Log("User DisplayName updated.");
					if (callback != null)
						callback (result);
				},
				(PlayFabError error) =>
				{
					Debug.Log("DisplayName update problem." + error);
				}
			);
		}

	}

	public static void SaveUserDataToPlayFab()
	{
		Debug.Log("entering ...SaveUserDataToPlayFab");

		if (PlayFabClientAPI.IsClientLoggedIn() == false)
		{
			LoginToPlayFab ();
			return;
		}


		var request = new UpdateUserDataRequest {
			Data = new Dictionary<string, string> {

				{"level", level.ToString()},
				{"cardBingoed", cardBingoed.ToString()},
				{"daubs", daubs.ToString()},
				{"cardsPlayed", cardsPlayed.ToString()},
				{"boostsUsed", boostsUsed.ToString()},
				{"bonusConsumeDateTimeAsStr", bonusConsumeDateTimeAsStr},
				{"purchaseInfo", purchaseInfo},
				{"nXps", nXps.ToString()},
				{"spRoomPro", spRoomPro},
				{"clRoomPro", clRoomPro},
			}
		};

		PlayFabClientAPI.UpdateUserData (request, 
			(UpdateUserDataResult result) =>    
			{
				Debug.Log("Successfully updated --user data--");
				IncreaseNoOfDataSetUpload ();
			},
			(PlayFabError error) =>
			{
				IncreaseNoOfDataSetUpload ();
				Debug.Log("Got --error-- setting user data");
				Debug.Log(error.ErrorDetails);
			}
		);

		request = new UpdateUserDataRequest {
			Data = new Dictionary<string, string> {
				
				{"nGems", nGems.ToString()},
				{"nCoins", nCoins.ToString()},
				{"nBingoTickets", nBingoTickets.ToString()},
				{"nKeys", nKeys.ToString()},
				{"nPowerUps", nPowerUps.ToString()},
				{"singleDaub", singleDaub.ToString()},
				{"doubleDaub", doubleDaub.ToString()},
				{"instantBingo", instantBingo.ToString()},
				{"coinBoost", coinBoost.ToString()},
				{"treasureChest", treasureChest.ToString()},

			}
		};
		PlayFabClientAPI.UpdateUserData (request, 
			(UpdateUserDataResult result) =>    
			{
				Debug.Log("Successfully updated --score--");
				IncreaseNoOfDataSetUpload ();
			},
			(PlayFabError error) =>
			{
				IncreaseNoOfDataSetUpload ();
				Debug.Log("Got --error-- setting user score data");
				Debug.Log(error.ErrorDetails);
			}
		);

		request = new UpdateUserDataRequest {
			Data = new Dictionary<string, string> {
				
				{"collWashington", collWashington},
				{"collNewYorkCity", collNewYorkCity},
				{"collBangkok", collBangkok},
				{"collLondon", collLondon},
				{"collParis", collParis},
				{"collRome", collRome},
				{"collTokyo", collTokyo},
				{"collMiami", collMiami},
				{"collVenice", collVenice},
				{"collRio", collRio},

			}
		};

		PlayFabClientAPI.UpdateUserData (request, 
			(UpdateUserDataResult result) =>    
			{
				Debug.Log("Successfully updated --collectionCl1--");
				IncreaseNoOfDataSetUpload ();
			},
			(PlayFabError error) =>
			{
				IncreaseNoOfDataSetUpload ();
				Debug.Log("Got --error-- saving collectionCl1");
				Debug.Log(error.ErrorDetails);
			}
		);


		request = new UpdateUserDataRequest {
			Data = new Dictionary<string, string> {
				
				{"collMoscow", collMoscow},
				{"collSydney", collSydney},
				{"collSanFrancisco", collSanFrancisco},
				{"collSpain", collSpain},
				{"collLA", collLA},
				{"collBerlin", collBerlin},
				{"collGreece", collGreece},
				{"collChina", collChina},
				{"collUSA", collUSA},
				{"collVegas", collVegas},
			
			}
		};
		PlayFabClientAPI.UpdateUserData (request, 
			(UpdateUserDataResult result) =>    
			{
				Debug.Log("Successfully updated --collection--");
				IncreaseNoOfDataSetUpload ();
			},
			(PlayFabError error) =>
			{
				IncreaseNoOfDataSetUpload ();
				Debug.Log("Got --error-- saving collectionCl2");
				Debug.Log(error.ErrorDetails);
			}
		);


		request = new UpdateUserDataRequest {
			Data = new Dictionary<string, string> {
				
				{"collHalloween", collHalloween},
				{"collSpooky", collSpooky},
				{"collForbidden", collForbidden},
				{"collTheOcean", collTheOcean},
				{"collWildWest", collWildWest},
				{"collTreasureChest", collTreasureChest},
				{"collChristmas", collChristmas},
				{"collTheBeach", collSeaside},
				{"collForest", collWoodland},
				// doubleXp is sent here: the first two requests already hold ten keys, a request's most.
				{"doubleXp", doubleXp.ToString()},

			}
		};
		PlayFabClientAPI.UpdateUserData (request, 
			(UpdateUserDataResult result) =>    
			{
				Debug.Log("Successfully updated --collectionSp--");
				IncreaseNoOfDataSetUpload ();
			},
			(PlayFabError error) =>
			{
				isPlayFabLoggedIn = false;
				IncreaseNoOfDataSetUpload ();
				Debug.Log("Got --error-- saving collectionSp");
				Debug.Log(error.ErrorDetails);
			}
		);


		request = new UpdateUserDataRequest {
			Data = new Dictionary<string, string> {
				
				{"collOceansDepth", collOceansDepth},
				{"collCowboysLure", collCowboysLure},
				{"collSantasStockings", collSantasStockings},
				{"collSurreal", collSurreal},
				{"collBeachHoliday", collBeachHoliday},
				{"collCandyland", collCandyland},
				{"collTheJungle", collTheJungle},
				{"collSugarCoated", collSugarCoated},
				{"collAmusementPark", collAmusementPark},
				{"collWizardsDen", collWizardsDen},

			}
		};
		PlayFabClientAPI.UpdateUserData (request, 
			(UpdateUserDataResult result) =>    
			{
				Debug.Log("Successfully updated --collectionSp2--");
			},
			(PlayFabError error) =>
			{
				Debug.Log("Got --error-- saving collectionSp2");
			}
		);

		Debug.Log ("exiting ...SaveUserDataToPlayFab");

	}

	static int noOfDataSetUploaded = 0;

	// when data comes back or didn't get any, take action
	static void IncreaseNoOfDataSetUpload()
	{
		// noOfDataSetUploaded used, or will not have any action
		noOfDataSetUploaded++;
		if (noOfDataSetUploaded >= 5) 
		{
			noOfDataSetUploaded = 0; // reset

			if(SceneManager.GetActiveScene().name == "logIn" || SceneManager.GetActiveScene().name == "splashScreen")
			{
				#if UNITY_ANDROID || UNITY_IOS
				Handheld.StopActivityIndicator();
				#endif
				SceneManager.LoadScene("Lobby");
			}
		}
	}


	// Main Data get from PlayFab
	static void GetUserDataFromPlayFab()
	{
		Debug.Log("entering ...GetUserDataFromPlayFab");

		if (PlayFabClientAPI.IsClientLoggedIn() == false)
		{
			Debug.Log(" ----NOT logged into PlayFab----");
			LoginToPlayFab();
			return;
		}
		
		var request = new GetUserDataRequest()
		{
			PlayFabId = PlayFabId,
			Keys = null
		};
		
		PlayFabClientAPI.GetUserData(request, 
			(result) => 
			{
				Debug.Log("Got user data:");
				if ((result.Data == null) || (result.Data.Count == 0)) 
				{
					Debug.Log("No user data available");
					SaveUserDataToPlayFab();
				}
				else
				{
					foreach (var item in result.Data)
					{
						switch (item.Key)
						{
						case ("level"):
							{
								level = int.Parse (item.Value.Value);
								break;
							}
						case ("cardBingoed"):
							{
								cardBingoed = int.Parse (item.Value.Value);
								break;
							}
						case ("daubs"):
							{
								daubs = int.Parse (item.Value.Value);
								break;
							}
						case ("cardsPlayed"):
							{
								cardsPlayed = int.Parse (item.Value.Value);
								break;
							}
						case ("boostsUsed"):
							{
								boostsUsed = int.Parse(item.Value.Value);
								break;
							}
						case ("nXps"):
							{
								nXps = int.Parse(item.Value.Value);
								break;
							}
						case ("nGems"):
							{
								nGems = int.Parse(item.Value.Value);
								break;
							}
						case ("purchaseInfo"):
							{
								purchaseInfo = item.Value.Value;
								break;
							}
						case ("nCoins"):
							{
								nCoins = int.Parse(item.Value.Value);
								break;
							}
						case ("nKeys"):
							{
								nKeys = int.Parse(item.Value.Value);
								break;
							}
						case ("nBingoTickets"):
							{
								nBingoTickets = int.Parse(item.Value.Value);
								break;
							}
						case ("nPowerUps"):
							{
								nPowerUps = int.Parse(item.Value.Value);
								break;
							}
						case ("singleDaub"):
							{
								singleDaub = int.Parse(item.Value.Value);
								break;
							}
						case ("doubleDaub"):
							{
								doubleDaub = int.Parse(item.Value.Value);
								break;
							}
						case ("instantBingo"):
							{
								instantBingo = int.Parse(item.Value.Value);
								break;
							}
						case ("coinBoost"):
							{
								coinBoost = int.Parse(item.Value.Value);
								break;
							}
						case ("treasureChest"):
							{
								treasureChest = int.Parse(item.Value.Value);
								break;
							}
						case ("doubleXp"):
							{
								doubleXp = int.Parse(item.Value.Value);
								break;
							}
						case ("bonusConsumeDateTimeAsStr"):
							{
								bonusConsumeDateTimeAsStr = item.Value.Value;
								break;
							}
						case ("collWashington"):
							{
								collWashington = item.Value.Value;
								break;
							}
						case ("collNewYorkCity"):
							{
								collNewYorkCity = item.Value.Value;
								break;
							}
						case ("collBangkok"):
							{
								collBangkok = item.Value.Value;
								break;
							}
						case ("collLondon"):
							{
								collLondon = item.Value.Value;
								break;
							}
						case ("collParis"):
							{
								collParis = item.Value.Value;
								break;
							}
						case ("collRome"):
							{
								collRome = item.Value.Value;
								break;
							}
						case ("collTokyo"):
							{
								collTokyo = item.Value.Value;
								break;
							}
						case ("collMiami"):
							{
								collMiami = item.Value.Value;
								break;
							}
						case ("collVenice"):
							{
								collVenice = item.Value.Value;
								break;
							}
						case ("collRio"):
							{
								collRio = item.Value.Value;
								break;
							}
						case ("collMoscow"):
							{
								collMoscow = item.Value.Value;
								break;
							}
						case ("collSydney"):
							{
								collSydney = item.Value.Value;
								break;
							}
						case ("collSanFrancisco"):
							{
								collSanFrancisco = item.Value.Value;
								break;
							}
						case ("collSpain"):
							{
								collSpain = item.Value.Value;
								break;
							}
						case ("collLA"):
							{
								collLA = item.Value.Value;
								break;
							}
						case ("collBerlin"):
							{
								collBerlin = item.Value.Value;
								break;
							}
						case ("collGreece"):
							{
								collGreece = item.Value.Value;
								break;
							}
						case ("collChina"):
							{
								collChina = item.Value.Value;
								break;
							}
						case ("collUSA"):
							{
								collUSA = item.Value.Value;
								break;
							}
						case ("collVegas"):
							{
								collVegas = item.Value.Value;
								break;
							}

						case ("collHalloween"):
							{
								collHalloween = item.Value.Value;
								break;
							}
						case ("collSpooky"):
							{
								collSpooky = item.Value.Value;
								break;
							}
						case ("collForbidden"):
							{
								collForbidden = item.Value.Value;
								break;
							}
						case ("collTheOcean"):
							{
								collTheOcean = item.Value.Value;
								break;
							}
						case ("collWildWest"):
							{
								collWildWest = item.Value.Value;
								break;
							}
						case ("collTreasureChest"):
							{
								collTreasureChest = item.Value.Value;
								break;
							}
						case ("collChristmas"):
							{
								collChristmas = item.Value.Value;
								break;
							}
						case ("collTheBeach"):
							{
								collSeaside = item.Value.Value;
								break;
							}
						case ("collForest"):
							{
								collWoodland = item.Value.Value;
								break;
							}
						case ("collOceansDepth"):
							{
								collOceansDepth = item.Value.Value;
								break;
							}
						case ("collCowboysLure"):
							{
								collCowboysLure = item.Value.Value;
								break;
							}
						case ("collSantasStockings"):
							{
								collSantasStockings = item.Value.Value;
								break;
							}
						case ("collSurreal"):
							{
								collSurreal = item.Value.Value;
								break;
							}
						case ("collBeachHoliday"):
							{
								collBeachHoliday = item.Value.Value;
								break;
							}
						case ("collCandyland"):
							{
								collCandyland = item.Value.Value;
								break;
							}
						case ("collTheJungle"):
							{
								collTheJungle = item.Value.Value;
								break;
							}
						case ("collSugarCoated"):
							{
								collSugarCoated = item.Value.Value;
								break;
							}
						case ("collAmusementPark"):
							{
								collAmusementPark = item.Value.Value;
								break;
							}
						case ("collWizardsDen"):
							{
								collWizardsDen = item.Value.Value;
								break;
							}
						case ("spRoomPro"):
							{
								spRoomPro = item.Value.Value;
								break;
							}
						case ("clRoomPro"):
							{
								clRoomPro = item.Value.Value;
								break;
							}
						default:
							break;
						}
					}
					SetRoomProgress ();

					Debug.Log ("----player data loaded from PlayFab");
					print ("        level  " + level);
					print ("         cardBingoed  " + cardBingoed);
					print ("           nXps  " + nXps);
					print ("           nGems  " + nGems);
					print ("           nCoins " + nCoins);

					if(SceneManager.GetActiveScene().name == "logIn" || SceneManager.GetActiveScene().name == "splashScreen")
					{
						#if UNITY_ANDROID || UNITY_IOS
						Handheld.StopActivityIndicator();
						#endif
						SceneManager.LoadScene("Lobby");
					}
				}

			}, 
			(error) =>
			{
				isPlayFabLoggedIn = false;
				Debug.Log("Got error retrieving user data:");
				Debug.Log(error.ErrorMessage);
				if(SceneManager.GetActiveScene().name == "logIn" || SceneManager.GetActiveScene().name == "splashScreen")
				{
					#if UNITY_ANDROID || UNITY_IOS
					Handheld.StopActivityIndicator();
					#endif
					SceneManager.LoadScene("Lobby");
				}
			}
		);

		Debug.Log ("exiting ...GetUserDataFromPlayFab");
	}

	public static void saveDataToPlayerPref (){
		EnsurePropervalue ();

		print("----saveing Data To PlayerPref...");
		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.SetInt("cardBingoed", cardBingoed);
		PlayerPrefs.SetInt("daubs", daubs);
		PlayerPrefs.SetInt("cardsPlayed", cardsPlayed);
		PlayerPrefs.SetInt("boostsUsed", boostsUsed);
		PlayerPrefs.SetInt("nXps", nXps);
		PlayerPrefs.SetInt("nGems", nGems);
		PlayerPrefs.SetInt("nCoins", nCoins);
		PlayerPrefs.SetInt("nBingoTickets", nBingoTickets);
		PlayerPrefs.SetInt("nKeys", nKeys);
		PlayerPrefs.SetInt("nPowerUps", nPowerUps);
		PlayerPrefs.SetInt("singleDaub", singleDaub);
		PlayerPrefs.SetInt("doubleDaub", doubleDaub);
		PlayerPrefs.SetInt("instantBingo", instantBingo);
		PlayerPrefs.SetInt("coinBoost", coinBoost);
		PlayerPrefs.SetInt("doubleXp", doubleXp);
		PlayerPrefs.SetInt("treasureChest", treasureChest);

		PlayerPrefs.SetString("bonusConsumeDateTimeAsStr", bonusConsumeDateTimeAsStr);
		PlayerPrefs.SetString("purchaseInfo", purchaseInfo);

		PlayerPrefs.SetString("collWashington", collWashington);
		PlayerPrefs.SetString("collNewYorkCity", collNewYorkCity);
		PlayerPrefs.SetString("collBangkok", collBangkok);
		PlayerPrefs.SetString("collLondon", collLondon);
		PlayerPrefs.SetString("collParis", collParis);
		PlayerPrefs.SetString("collRome", collRome);
		PlayerPrefs.SetString("collTokyo", collTokyo);
		PlayerPrefs.SetString("collMiami", collMiami);
		PlayerPrefs.SetString("collVenice", collVenice);
		PlayerPrefs.SetString("collRio", collRio);
		PlayerPrefs.SetString("collMoscow", collMoscow);
		PlayerPrefs.SetString("collSydney", collSydney);
		PlayerPrefs.SetString("collSanFrancisco", collSanFrancisco);
		PlayerPrefs.SetString("collSpain", collSpain);
		PlayerPrefs.SetString("collLA", collLA);
		PlayerPrefs.SetString("collBerlin", collBerlin);
		PlayerPrefs.SetString("collGreece", collGreece);
		PlayerPrefs.SetString("collChina", collChina);
		PlayerPrefs.SetString("collUSA", collUSA);
		PlayerPrefs.SetString("collVegas", collVegas);

		PlayerPrefs.SetString("collHalloween", collHalloween);
		PlayerPrefs.SetString("collSpooky", collSpooky);
		PlayerPrefs.SetString("collForbidden", collForbidden);
		PlayerPrefs.SetString("collTheOcean", collTheOcean);
		PlayerPrefs.SetString("collWildWest", collWildWest);
		PlayerPrefs.SetString("collTreasureChest", collTreasureChest);
		PlayerPrefs.SetString("collChristmas", collChristmas);
		PlayerPrefs.SetString("collTheBeach", collSeaside);
		PlayerPrefs.SetString("collForest", collWoodland);
		PlayerPrefs.SetString("collOceansDepth", collOceansDepth);
		PlayerPrefs.SetString("collCowboysLure", collCowboysLure);
		PlayerPrefs.SetString("collSantasStockings", collSantasStockings);
		PlayerPrefs.SetString("collSurreal", collSurreal);
		PlayerPrefs.SetString("collBeachHoliday", collBeachHoliday);
		PlayerPrefs.SetString("collCandyland", collCandyland);
		PlayerPrefs.SetString("collTheJungle", collTheJungle);
		PlayerPrefs.SetString("collSugarCoated", collSugarCoated);
		PlayerPrefs.SetString("collAmusementPark", collAmusementPark);
		PlayerPrefs.SetString("collWizardsDen", collWizardsDen);

		UpdateRoomProgress ();
		PlayerPrefs.SetString("spRoomPro", spRoomPro);
		PlayerPrefs.SetString("clRoomPro", clRoomPro);

		PlayerPrefs.Save ();

		SaveUserDataToPlayFab ();
	}

	public static void loadDataFromPlayerPref (){

		if (PlayerPrefs.HasKey ("level")) {
			level = PlayerPrefs.GetInt ("level");
			if(level == 0) // error condition
			{
				MasterDataSaver.resetAllDataToDefaultValue ();
				return;
			}
		}

		if (PlayerPrefs.HasKey ("cardBingoed")) {
			cardBingoed = PlayerPrefs.GetInt ("cardBingoed");
		}

		if (PlayerPrefs.HasKey ("daubs")) {
			daubs = PlayerPrefs.GetInt ("daubs");
		}

		if (PlayerPrefs.HasKey ("cardsPlayed")) {
			cardsPlayed = PlayerPrefs.GetInt ("cardsPlayed");
		}

		if (PlayerPrefs.HasKey ("boostsUsed")) {
			boostsUsed = PlayerPrefs.GetInt("boostsUsed");
		}

		if (PlayerPrefs.HasKey ("nXps")) {
			nXps = PlayerPrefs.GetInt("nXps");
		}

		if (PlayerPrefs.HasKey ("nGems")) {
			nGems = PlayerPrefs.GetInt("nGems");
		}
		
		if (PlayerPrefs.HasKey ("nCoins")) {
			nCoins = PlayerPrefs.GetInt("nCoins");
		}
		
		if (PlayerPrefs.HasKey ("nBingoTickets")) {
			nBingoTickets = PlayerPrefs.GetInt("nBingoTickets");
		}
		
		if (PlayerPrefs.HasKey ("nKeys")) {
			nKeys = PlayerPrefs.GetInt("nKeys");
		}

		if (PlayerPrefs.HasKey ("nPowerUps")) {
			nPowerUps = PlayerPrefs.GetInt("nPowerUps");
		}

		if (PlayerPrefs.HasKey ("singleDaub")) {
			singleDaub = PlayerPrefs.GetInt("singleDaub");
		}

		if (PlayerPrefs.HasKey ("doubleDaub")) {
			doubleDaub = PlayerPrefs.GetInt("doubleDaub");
		}

		if (PlayerPrefs.HasKey ("instantBingo")) {
			instantBingo = PlayerPrefs.GetInt("instantBingo");
		}

		if (PlayerPrefs.HasKey ("coinBoost")) {
			coinBoost = PlayerPrefs.GetInt("coinBoost");
		}

		if (PlayerPrefs.HasKey ("doubleXp")) {
			doubleXp = PlayerPrefs.GetInt("doubleXp");
		}

		if (PlayerPrefs.HasKey ("treasureChest")) {
			treasureChest = PlayerPrefs.GetInt("treasureChest");
		}

		if (PlayerPrefs.HasKey ("bonusConsumeDateTimeAsStr")) {
			bonusConsumeDateTimeAsStr = PlayerPrefs.GetString("bonusConsumeDateTimeAsStr");
		}

		if (PlayerPrefs.HasKey ("purchaseInfo")) {
			purchaseInfo = PlayerPrefs.GetString("purchaseInfo");
		}

		if (PlayerPrefs.HasKey ("collWashington")) {
			collWashington = PlayerPrefs.GetString("collWashington");
		}

		if (PlayerPrefs.HasKey ("collNewYorkCity")) {
			collNewYorkCity = PlayerPrefs.GetString("collNewYorkCity");
		}

		if (PlayerPrefs.HasKey ("collBangkok")) {
			collBangkok = PlayerPrefs.GetString("collBangkok");
		}

		if (PlayerPrefs.HasKey ("collLondon")) {
			collLondon = PlayerPrefs.GetString("collLondon");
		}

		if (PlayerPrefs.HasKey ("collParis")) {
			collParis = PlayerPrefs.GetString("collParis");
		}

		if (PlayerPrefs.HasKey ("collRome")) {
			collRome = PlayerPrefs.GetString("collRome");
		}

		if (PlayerPrefs.HasKey ("collTokyo")) {
			collTokyo = PlayerPrefs.GetString("collTokyo");
		}

		if (PlayerPrefs.HasKey ("collMiami")) {
			collMiami = PlayerPrefs.GetString("collMiami");
		}

		if (PlayerPrefs.HasKey ("collVenice")) {
			collVenice = PlayerPrefs.GetString("collVenice");
		}

		if (PlayerPrefs.HasKey ("collRio")) {
			collRio = PlayerPrefs.GetString("collRio");
		}

		if (PlayerPrefs.HasKey ("collMoscow")) {
			collMoscow = PlayerPrefs.GetString("collMoscow");
		}

		if (PlayerPrefs.HasKey ("collSydney")) {
			collSydney = PlayerPrefs.GetString("collSydney");
		}

		if (PlayerPrefs.HasKey ("collSanFrancisco")) {
			collSanFrancisco = PlayerPrefs.GetString("collSanFrancisco");
		}

		if (PlayerPrefs.HasKey ("collSpain")) {
			collSpain = PlayerPrefs.GetString("collSpain");
		}

		if (PlayerPrefs.HasKey ("collLA")) {
			collLA = PlayerPrefs.GetString("collLA");
		}

		if (PlayerPrefs.HasKey ("collBerlin")) {
			collBerlin = PlayerPrefs.GetString("collBerlin");
		}

		if (PlayerPrefs.HasKey ("collGreece")) {
			collGreece = PlayerPrefs.GetString("collGreece");
		}
		
		if (PlayerPrefs.HasKey ("collChina")) {
			collChina = PlayerPrefs.GetString("collChina");
		}

		if (PlayerPrefs.HasKey ("collUSA")) {
			collUSA = PlayerPrefs.GetString("collUSA");
		}

		if (PlayerPrefs.HasKey ("collVegas")) {
			collVegas = PlayerPrefs.GetString("collVegas");
		}

		if (PlayerPrefs.HasKey ("collHalloween")) {
			collHalloween = PlayerPrefs.GetString("collHalloween");
		}

		if (PlayerPrefs.HasKey ("collSpooky")) {
			collSpooky = PlayerPrefs.GetString("collSpooky");
		}

		if (PlayerPrefs.HasKey ("collForbidden")) {
			collForbidden = PlayerPrefs.GetString("collForbidden");
		}
		
		if (PlayerPrefs.HasKey ("collTheOcean")) {
			collTheOcean = PlayerPrefs.GetString("collTheOcean");
		}
		
		if (PlayerPrefs.HasKey ("collWildWest")) {
			collWildWest = PlayerPrefs.GetString("collWildWest");
		}
		
		if (PlayerPrefs.HasKey ("collTreasureChest")) {
			collTreasureChest = PlayerPrefs.GetString("collTreasureChest");
		}

		if (PlayerPrefs.HasKey ("collChristmas")) {
			collChristmas = PlayerPrefs.GetString("collChristmas");
		}

		if (PlayerPrefs.HasKey ("collTheBeach")) {
			collSeaside = PlayerPrefs.GetString("collTheBeach");
		}

		if (PlayerPrefs.HasKey ("collForest")) {
			collWoodland = PlayerPrefs.GetString("collForest");
		}

		if (PlayerPrefs.HasKey ("collOceansDepth")) {
			collOceansDepth = PlayerPrefs.GetString("collOceansDepth");
		}

		if (PlayerPrefs.HasKey ("collCowboysLure")) {
			collCowboysLure = PlayerPrefs.GetString("collCowboysLure");
		}

		if (PlayerPrefs.HasKey ("collSantasStockings")) {
			collSantasStockings = PlayerPrefs.GetString("collSantasStockings");
		}

		if (PlayerPrefs.HasKey ("collSurreal")) {
			collSurreal = PlayerPrefs.GetString("collSurreal");
		}
		
		if (PlayerPrefs.HasKey ("collBeachHoliday")) {
			collBeachHoliday = PlayerPrefs.GetString("collBeachHoliday");
		}

		if (PlayerPrefs.HasKey ("collCandyland")) {
			collCandyland = PlayerPrefs.GetString("collCandyland");
		}

		if (PlayerPrefs.HasKey ("collTheJungle")) {
			collTheJungle = PlayerPrefs.GetString("collTheJungle");
		}

		if (PlayerPrefs.HasKey ("collSugarCoated")) {
			collSugarCoated = PlayerPrefs.GetString("collSugarCoated");
		}

		if (PlayerPrefs.HasKey ("collAmusementPark")) {
			collAmusementPark = PlayerPrefs.GetString("collAmusementPark");
		}

		if (PlayerPrefs.HasKey ("collWizardsDen")) {
			collWizardsDen = PlayerPrefs.GetString("collWizardsDen");
		}

		if (PlayerPrefs.HasKey ("spRoomPro")) {
			spRoomPro = PlayerPrefs.GetString("spRoomPro");
		}

		if (PlayerPrefs.HasKey ("clRoomPro")) {
			clRoomPro = PlayerPrefs.GetString("clRoomPro");
		}

		SetRoomProgress ();
	}

	public static void resetAllDataToDefaultValue(){
		// after, reset to default value
		level = 1;
		cardBingoed = 0; 
		daubs = 0; 
		cardsPlayed = 0;
		boostsUsed = 0;
		nXps = 0;
		nGems = 50;
		nCoins = 2000;
		nBingoTickets = 100;
		nKeys = 35;
		nPowerUps = 35;
		singleDaub = 7;
		doubleDaub = 7;
		instantBingo = 7;
		coinBoost = 7;
		doubleXp = 0;
		treasureChest = 7;
		bonusConsumeDateTimeAsStr = "2/22/2016 2:22:22 PM";
		purchaseInfo = string.Empty;
		
		collWashington = string.Empty;
		collNewYorkCity = string.Empty;
		collBangkok = string.Empty;
		collLondon = string.Empty;
		collParis = string.Empty;
		collRome = string.Empty;
	}

	private static void ResetRoomProgress()
	{
		
		for(int i = 0; i<ScrollSystem4LevelUnlock.clRoomProgressList.Count; i ++)
			ScrollSystem4LevelUnlock.clRoomProgressList[i] = 0;
		for(int i = 0; i<ScrollSystem4LevelUnlock.spRoomProgressList.Count; i ++)
			ScrollSystem4LevelUnlock.spRoomProgressList[i] = 0;
	}

	public static void EnsurePropervalue(){
		if (level < 1) {
			level = 1;
		}
		cardBingoed = MakeNonNegative (cardBingoed);
		daubs = MakeNonNegative (daubs); 
		cardsPlayed = MakeNonNegative (cardsPlayed);
		boostsUsed = MakeNonNegative (boostsUsed); 
		nXps = MakeNonNegative (nXps);
		nGems = MakeNonNegative (nGems);
		nCoins = MakeNonNegative (nCoins);
		nBingoTickets = MakeNonNegative (nBingoTickets);
		nKeys = MakeNonNegative (nKeys);
		nPowerUps = MakeNonNegative (nPowerUps);
		singleDaub = MakeNonNegative (singleDaub);
		doubleDaub = MakeNonNegative (doubleDaub);
		instantBingo = MakeNonNegative (instantBingo);
		coinBoost = MakeNonNegative (coinBoost);
		doubleXp = MakeNonNegative (doubleXp);
		treasureChest = MakeNonNegative (treasureChest);
	}

	static int MakeNonNegative (int val)
	{
		if (val < 0) {
			val = 0;
		}
		return val;
	}

}
