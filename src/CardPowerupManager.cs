/*
 * Tracks, for one 5x5 bingo card, which cells hold a bonus and which are still undaubed, and
 * applies daubs and powerups to them. Cells are numbered x*5+y, so cell (3,2) is 17. Two pools of
 * these numbers feed random picks: one holds cells free for a bonus, the other cells not yet
 * daubed. Start1 must run first, since it fills the grid and the pools and then places six
 * starting bonuses. Daubs from taps and from powerups go through one path that marks the result
 * grid, removes pool entries and fires the bonus held in the cell. Once the card reports bingo,
 * both pools are emptied and the shared completion flags are set for its index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/*
 * Each card manages the powers it holds according to where it stands
 * 
 */

public class CardPowerupManager: MonoBehaviour
{
	//This variable will be important for managing the bingo possibility for the end of game
	//All spots for daub should return true after card is bingoed. 
	public GamePowerupManager gamePowerupManager;
	public GamePlay manageOnBoardButton;
    /// <summary>
    /// Set once by CardBingoed; while it is true, taps and SetAPowerup are ignored.
    /// </summary>
    public bool isCardBingoed = false;
    /*
     * Zero := Default Value
     * Positive Numbers := Bonus is placed in this spot
     * -1 := No Daub Possible
     *  
	 *  */


    private string name1;
    [SerializeField]
    private int[,] BonusSpaces = new int[5, 5];

    //initialize the nonBonusList, nonDaubedList
    List<int> _nonBonusPosList = new List<int>();
    /// <summary>
    /// Cell numbers not yet daubed; ProperDaubHappen and GetAPositionToDaub remove entries.
    /// </summary>
    List<int> _nonDaubedList = new List<int>();

    void Awake()
    {
		/* 
         * since each card will be instantiated at the beginning, 
         * this awake function will be called first.
         */ 

    }

    public void Start1()
    {
        // The reset must come first, because placement draws from the pools that ResetPowerup
        // fills.
        ResetPowerup();
        SetInitialPowerups();
    }

    /// <summary>
    /// Does the same placement as Start1's second step, but as a coroutine one second later, and
    /// without resetting the grid.
    /// </summary>
    private IEnumerator SetInitPwr()
    {
        yield return new WaitForSeconds(1f);
        SetInitialPowerups();
    }

    /// <summary>
    /// Called after every daub. An empty cell becomes -1 and leaves the bonus pool, so no bonus can
    /// later land under a daub. A cell with a bonus keeps its code; only codes 3, 4, 7 and 6 act
    /// here, and the first three add to the summary counts.
    /// </summary>
    public void ConsumeBonusByDaub(int x, int y)
    {
        
        if (BonusSpaces[x, y] == 0)
        {
            BonusSpaces[x, y] = -1;
            _nonBonusPosList.Remove(x * 5 + y);
        }
        else
        {
            switch (BonusSpaces[x, y])
            {
                case 3: GamePowerupManager.summaryManager.IncreaseCoins();
                    break;
                case 4: GamePowerupManager.summaryManager.IncreaseTreasure();
                    break;
                case 7: GamePowerupManager.summaryManager.IncreaseKey();
                    break;
				// Marks the card as bingoed before telling the board, and CardBingoed's guard
				// keeps the bingo from being counted again.
				case 6: CardBingoed (1); manageOnBoardButton.onBingo ();
					break;
                default:
                    break;
            }
        }
    }


    /*
     * Purpose: Make sure DEFAULT miss never happnes
     * */
    public void SetBonusSpaceSealed(int x, int y)
    {
        // Unlike ConsumeBonusByDaub, leaves the bonus pool untouched, so GetAPositionToAddPowerup
        // may still draw this cell and then skip it because it is nonzero.
        if (BonusSpaces[x, y] == 0)
        {
            BonusSpaces[x, y] = -1;
        }
    }

    public void SetBonusAtPosition(PowerUp powerup, Position position)
    {
        int x, y;
        x = position.x;
        y = position.y;

        // Writes only into a cell still at 0; a cell holding a bonus or sealed at -1 keeps its
        // value, so a second powerup never overwrites the first.
        if (BonusSpaces[x, y] == 0)
        {
            //Here Position numbering is little different
            switch (powerup)
            {
                case PowerUp.SingleDaub:
                    BonusSpaces[x, y] = 1;
                    break;
                case PowerUp.DoubleXp:
                    BonusSpaces[x, y] = 2;
                    break;
                case PowerUp.CoinBoost:
                    BonusSpaces[x, y] = 3;
                    break;
                case PowerUp.TreasureChest:
                    BonusSpaces[x, y] = 4;
                    break;
                case PowerUp.DoubleDaub:
                    BonusSpaces[x, y] = 5;
                    break;
                case PowerUp.InstantBingo:
                    BonusSpaces[x, y] = 6;
                    break;
                case PowerUp.Key:
                    BonusSpaces[x, y] = 7;
                    break;
                default:
                    break;
            }
        }
    }

    /*
     * 
     * This method will turn an element of type 'int' to an element of type 'PowerUp'
     * 
     * */
    public PowerUp GetPowerupAtPosition(int row, int col)
    {
        PowerUp powerup = PowerUp.None;


        // Codes with no case here, such as 0 and -1, give PowerUp.None.
        switch (BonusSpaces[row, col])
        {
            case 1:
                powerup = PowerUp.SingleDaub;
                break;
            case 3:
                powerup = PowerUp.CoinBoost;
                break;
            case 4:
                powerup = PowerUp.TreasureChest;
                break;
            case 5:
                powerup = PowerUp.DoubleDaub;
                break;
            case 7:
                powerup = PowerUp.Key;
                break;
            case 6:
                powerup = PowerUp.InstantBingo;
                break;
            default:
                break;
        }

        return powerup;
    }

    public Position GetAPositionToAddPowerup()
    {
        Position position = new Position();
        // In tutorial mode the result is always cell (0,4), and the pools are left untouched.
        if (CallListGenerator.isTutorialOn)
        {
            position.x = 0;
            position.y = 4;
            return position;
        }
        //Select a free position
        //and insert the powerup in this position.
        bool _isValified = false;
        // Draws without replacement: each pick leaves the pool even when rejected, so a cell
        // sealed by a daub is dropped for good. The loop stops at the first cell still at 0, or
        // with the position unset when the pool runs dry.
        while (!_isValified)
        {
            if (_nonBonusPosList.Count == 0)
                break;
            int _temp = UnityEngine.Random.Range(0, _nonBonusPosList.Count);
            int _pos = _nonBonusPosList[_temp];
            _nonBonusPosList.RemoveAt(_temp);

            // Example: pool entry 17 gives x = 3 and y = 2.
            int _x = _pos / 5;
            int _y = _pos % 5;
            if (BonusSpaces[_x, _y] == 0)
            {
                position.x = _x;
                position.y = _y;
                _isValified = true;
            }
        }
        // An empty pool flags this card's slot in the shared list, which GamePowerupManager reads
        // before it consumes a bonus-type powerup.
        if (_nonBonusPosList.Count == 0)
        {
            GamePowerupManager.isBonusComplete[manageOnBoardButton.cardindex] = 1;
        }
        return position;
    }

    /// <summary>
    /// Uses the same draw-without-replacement scheme as GetAPositionToAddPowerup, but over undaubed
    /// cells. It accepts the first cell that the board's result grid still reports as not daubed.
    /// </summary>
    public Position GetAPositionToDaub()
    {
        Position position = new Position();
        if (CallListGenerator.isTutorialOn)
        {
            position.x = 0;
            position.y = 4;
            return position;
        }
        //Select a position that is not daubed yet.
        bool _isValified = false;
        while (!_isValified)
        {
            if (_nonDaubedList.Count == 0)
                break;
            int _temp = UnityEngine.Random.Range(0, _nonDaubedList.Count);
            int _pos = _nonDaubedList[_temp];
            _nonDaubedList.RemoveAt(_temp);

            int _x = _pos / 5;
            int _y = _pos % 5;
            if (!manageOnBoardButton.resultIns.getValueFromResult(_x, _y))
            {
                position.x = _x;
                position.y = _y;
                _isValified = true;
            }
        }
        // An empty pool marks the card as having no daub targets, which GamePowerupManager checks
        // for single and double daub.
        if (_nonDaubedList.Count == 0)
        {
            GamePowerupManager.isDaubComplete[manageOnBoardButton.cardindex] = 1;
        }
        return position;
    }

    public void SetInitialPowerups()
    {
        // Six starting bonuses: three treasure chests, one key and two coin boosts. Each is stored
        // in the grid and shown on the board at the same cell.
        List<PowerUp> initialPowerupList = new List<PowerUp>();
        initialPowerupList.Add(PowerUp.TreasureChest);
        initialPowerupList.Add(PowerUp.TreasureChest);
        initialPowerupList.Add(PowerUp.TreasureChest);
        initialPowerupList.Add(PowerUp.Key);
        initialPowerupList.Add(PowerUp.CoinBoost);
        initialPowerupList.Add(PowerUp.CoinBoost);
        for (int ind = 0; ind < initialPowerupList.Count; ind++)
        {
            PowerUp powerup = initialPowerupList[ind];
            Position position = GetAPositionToAddPowerup();
            SetBonusAtPosition(powerup, position);
            manageOnBoardButton.SetPowerupAtPosition(powerup, position);
        }



    }
    //This below function sets particular powerup on the card.
    public void SetAPowerup(PowerUp powerup)
    {
        // A bingoed card takes no further powerups; CardBingoed has already emptied its pools.
        if (isCardBingoed)
            return;
        switch (powerup)
        {
            // The daub types daub a random undaubed cell first and then show the icon there. The
            // count check keeps the code from picking from an empty pool, which would give an
            // unset position.
            case PowerUp.SingleDaub:
                if (_nonDaubedList.Count > 0)
                {
                    Position position = GetAPositionToDaub();
                    ProperDaubHappen(position.x, position.y);
                    manageOnBoardButton.SetPowerupAtPosition(powerup, position);
                    SetBonusAtPosition(powerup, position);
                }
                break;
            case PowerUp.DoubleXp:
                break;
			// Coin boost and treasure chest each try two cells. The pool count is checked again
			// before the second try, because the first pick may have emptied it.
			case PowerUp.CoinBoost:
				if (_nonBonusPosList.Count > 0) {
					Position position = GetAPositionToAddPowerup ();
					manageOnBoardButton.SetPowerupAtPosition (powerup, position);
					SetBonusAtPosition (powerup, position);
				}
				if (_nonBonusPosList.Count > 0) {
					Position position = GetAPositionToAddPowerup ();
					manageOnBoardButton.SetPowerupAtPosition (powerup, position);
					SetBonusAtPosition (powerup, position);
				}
				break;
			case PowerUp.TreasureChest:
				if (_nonBonusPosList.Count > 0) {
					Position position = GetAPositionToAddPowerup ();
					manageOnBoardButton.SetPowerupAtPosition (powerup, position);
					SetBonusAtPosition (powerup, position);
				}
				if (_nonBonusPosList.Count > 0) {
					Position position = GetAPositionToAddPowerup ();
					manageOnBoardButton.SetPowerupAtPosition (powerup, position);
					SetBonusAtPosition (powerup, position);
				}
                break;
            // Two separate daubs, each with its own random cell and its own bonus trigger; the
            // second is skipped if the first used up the pool.
            case PowerUp.DoubleDaub:
                if (_nonDaubedList.Count > 0)
                {
                    Position position = GetAPositionToDaub();
                    ProperDaubHappen(position.x, position.y);
                    manageOnBoardButton.SetPowerupAtPosition(powerup, position);
                    SetBonusAtPosition(powerup, position);
                }
                if (_nonDaubedList.Count > 0)
                {
                    Position position = GetAPositionToDaub();
                    ProperDaubHappen(position.x, position.y);
                    manageOnBoardButton.SetPowerupAtPosition(powerup, position);
                    SetBonusAtPosition(powerup, position);
                }
                break;
            // Instant bingo is placed as a bonus, not applied at once; it fires only when that
            // cell is later daubed, through ConsumeBonusByDaub.
            case PowerUp.InstantBingo:
                if (_nonBonusPosList.Count > 0)
                {
                    Position position = GetAPositionToAddPowerup();
                    manageOnBoardButton.SetPowerupAtPosition(powerup, position);
                    SetBonusAtPosition(powerup, position);
                }
                break;
            default:
                break;

        }
    }
    /*
     * The below functions need to be called at startup.
     * */

    public void ResetPowerup()
    {
        ResetBonusSpace();
        ResetNonBonusDaubedList();
    }
    private void ResetBonusSpace()
    {
        // Clears every cell to 0 and then seals the centre (2,2) so that no bonus can go there.
        for (int index1 = 0; index1 < 5; index1++)
        {
            for (int index2 = 0; index2 < 5; index2++)
            {
                BonusSpaces[index1, index2] = 0;
            }
        }
        BonusSpaces[2, 2] = -1;
    }


    private void ResetNonBonusDaubedList()
    {
        // Fills both pools with 0 to 24 and then drops 12, the centre cell. Entries are appended,
        // so both lists must be empty when this runs.
        for (int index = 0; index < 25; index++)
        {
            _nonBonusPosList.Add(index);
            _nonDaubedList.Add(index);
        }
        _nonBonusPosList.Remove(12);
        _nonDaubedList.Remove(12);
    }

    /*
     * 
     * Everytime a user clicks/ taps, it should look at this method.
     * This will modify daub spaces, and manage number of daubs
     * For each card, try not to increase more than 1
     * 
     * */

    public void ButtonClickedProperly(int x, int y)
    {
        // Taps after bingo neither daub the card nor advance the shared powerup bar.
        if (!isCardBingoed)
        {
            ProperDaubHappen(x, y);
            gamePowerupManager.IncreasePowerupBarCompletion();
        }
    }

    /// <summary>
    /// The shared daub path for taps and daub powerups: counts the daub, marks the board, removes
    /// the cell from the undaubed pool, then applies any bonus. ConsumeBonusByDaub runs last, so an
    /// instant bingo found there sees the daub already recorded.
    /// </summary>
    private void ProperDaubHappen(int x, int y)
    {
        GamePowerupManager.summaryManager.IncreaseDaubs();
        manageOnBoardButton.resultIns.setValueToResult(x, y);
        _nonDaubedList.Remove(x * 5 + y);
        ConsumeBonusByDaub(x, y);
    }



    /*
     * This means one every card. 
     * Should only recognize bingo ONCE
     * 
     * */
    public void CardBingoed(int nBingo)
    {
        // The guard makes repeat calls do nothing. Clearing the pools makes later position picks
        // return at once, and both flags tell GamePowerupManager that this card has no room left.
        if (!isCardBingoed)
        {
            GamePowerupManager.summaryManager.CardBingoed(nBingo);
            isCardBingoed = true;
            _nonBonusPosList.Clear();
            _nonDaubedList.Clear();
            GamePowerupManager.isBonusComplete[manageOnBoardButton.cardindex] = 1;
            GamePowerupManager.isDaubComplete[manageOnBoardButton.cardindex] = 1;
        }
    }
}
