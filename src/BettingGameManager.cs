/*
 * Runs a live-or-die betting side game paid in diamonds. ShowPanelBetting advances the turn and
 * shows the stake, and a bet button deducts that stake through SetUpBet, records the choice in
 * betState and calls GameControl.ResumeGame. A later OnBetResultLive or OnBetResultDie call
 * settles against betState and adds a result icon. InitBettingGame should run first to seed
 * curDiamond.
 */
using UnityEngine;
using UnityEngine.UI;

public class BettingGameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds whichever instance woke last.
    /// </summary>
    public static BettingGameManager instance;

    public int freeStartingDiamond;
    public GameObject panelBetting;
    public Text txtBtnLive;
    public Text txtBtnDie;
    public GameObject panelResult;
    public GameObject prefabResult;
    public Texture2D imgDead;
    public Texture2D imgLive;

    /// <summary>
    /// Incremented before each use, so the first stake is 1.
    /// </summary>
    private int betTurn = 0;
    private int curDiamond = 0;
    /// <summary>
    /// The stake already taken from curDiamond for the pending bet.
    /// </summary>
    private int curBetTurnRoot = 0;
    /// <summary>
    /// The extra amount paid on a win; it always equals the stake here.
    /// </summary>
    private int curBetTurnCanWin = 0;

    enum BetState
    {
        Live,
        Die,
        None
    }

    private BetState betState = BetState.None;

    void Awake()
    {
        instance = this;
	}
	
	void Start ()
    {
		
	}

    private void OnEnable()
    {
        TDTK.TDTK.onGameOverE += TDTK_onGameOverE;
    }
    private void OnDisable()
    {
        TDTK.TDTK.onGameOverE -= TDTK_onGameOverE;
    }

    /// <summary>
    /// Only hides the result panel; balance and bet state are left as they are.
    /// </summary>
    void TDTK_onGameOverE(bool playerWon)
    {
        panelResult.SetActive(false);
    }

    public void InitBettingGame()
    {
        if (DataController.Instance() == null)
        {
            // freeStartingDiamond is used when no DataController exists.
            curDiamond = freeStartingDiamond;   // Test in editor
        }
        else
        {
            curDiamond = DataController.Instance()._UserData.DiamondCount;
        }
        panelBetting.SetActive(false);
    }

    public void ShowPanelBetting()
    {
        // The turn advances whenever the panel opens, even if the player then skips.
        ++betTurn;
        panelBetting.SetActive(true);
        int diamondToBet = GetDiamondToBet(betTurn);
        txtBtnLive.text = "LIVE (" + diamondToBet + ")";
        txtBtnDie.text = "DIE (" + diamondToBet + ")";
    }

    void HidePanelBetting()
    {
        panelBetting.SetActive(false);
        TDTK.GameControl.ResumeGame();
    }

    int GetDiamondToBet(int betTurn)
    {
        // Increasing 1 diamond each turn
        return betTurn;
    }

    // To check we have enough diamond to bet or not
    // If enough we will save how many diamond for winning or loss
    // and sup-tract diamond we've bet
    bool SetUpBet()
    {
        int diamondToBet = GetDiamondToBet(betTurn);

        // Example: balance 3 on turn 4 returns false and changes nothing.
        if (curDiamond >= diamondToBet)
        {
            curBetTurnCanWin = diamondToBet;
            curBetTurnRoot = diamondToBet;
            curDiamond -= diamondToBet;
            return true;
        }
        else
        {
            // Not enough diamond
            return false;
        }
    }

    void WinBet()
    {
        // Example: balance 10 with stake 3 drops to 7 at SetUpBet, then rises to 13 here.
        curDiamond += curBetTurnRoot;       //get back our bet diamond (root diamond)
        curDiamond += curBetTurnCanWin;     //Add more diamond

        curBetTurnCanWin = 0;
    }

    void LoseBet()
    {
        // The stake was already deducted in SetUpBet, so losing only clears the pending amounts.
        curBetTurnCanWin = 0;
        curBetTurnRoot = 0;
    }

    void AddResultLive()
    {
        GameObject go = GameObject.Instantiate(prefabResult, panelResult.transform);
        // Newest result appears first.
        go.transform.SetAsFirstSibling();
        go.GetComponent<RawImage>().texture = imgLive;
        go.SetActive(true);
    }

    void AddResultDead()
    {
        GameObject go = GameObject.Instantiate(prefabResult, panelResult.transform);
        go.transform.SetAsFirstSibling();
        go.GetComponent<RawImage>().texture = imgDead;
        go.SetActive(true);
    }

    // ==================================================================
    // Event callback
    // ==================================================================

    // ----------------
    // Bet button event
    // ----------------
    public void OnBetLive()
    {
        // With too few diamonds the panel stays open and the game is not resumed.
        if (SetUpBet())
        {
            betState = BetState.Live;
            HidePanelBetting();
        }
    }

    public void OnBetDie()
    {
        if (SetUpBet())
        {
            betState = BetState.Die;
            HidePanelBetting();
        }
    }

    public void OnBetSkip()
    {
        // Skipping deducts nothing.
        betState = BetState.None;
        HidePanelBetting();
    }

    // ---------------------
    // Receive bet result
    // ---------------------
    public void OnBetResultLive()
    {
        // With no bet (None) nothing is settled, but the icon is still added.
        if (betState == BetState.Live)
        {
            WinBet();
        }
        else if(betState == BetState.Die)
        {
            LoseBet();
        }

        // Resetting stops a repeated result call from settling the same bet twice.
        betState = BetState.None;

        AddResultLive();
    }

    public void OnBetResultDie()
    {
        if (betState == BetState.Die)
        {
            WinBet();
        }
        else if (betState == BetState.Live)
        {
            LoseBet();
        }

        betState = BetState.None;

        AddResultDead();
    }




}
