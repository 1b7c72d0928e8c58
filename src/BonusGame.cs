/*
 * Runs the bonus mini-game: a board of twelve cells, each hiding a coin amount, where the ball
 * flips cells and three matching winning cells pay out. Start shows the bonus interface only in
 * single-player bonus mode. ButtonPlay spends a ticket and calls Reset, which draws the prize and
 * fills the board. BonusItem triggers start the Triggered coroutine for each cell hit, and on a
 * win that coroutine updates Setting totals, plays the win sequence and starts CountCoins to
 * animate the coin label.
 */
using UnityEngine;
using System.Collections;
 
public class BonusGame : MonoBehaviour 
{
     public GameScript gameScript;
     public Texture[] textures;
     public Texture question;
     public Texture coinTexture;
     public Texture ticketTexture;
     public GameObject bonusGUI;
     public TargetWave targetWave;
     bool ticketMode;

     /// <summary>
     /// Coin values grouped into six tiers. The tier index is also the colour index stored in
     /// labelColors and the index into textures.
     /// </summary>
     int[][] CoinGroups = new int[6][] { 
            new int[]{1000,5000},
            new int[]{10000,15000},
            new int[]{20000},
            new int[]{50000},
            new int[]{100000},
            new int[]{250000,500000}};

     /// <summary>
     /// labels holds the amount for each of the twelve cells and labelColors its tier; both are
     /// rebuilt on every Reset.
     /// </summary>
     int[] labels;
     int[] labelColors;
     /// <summary>
     /// theGift and theColor are the drawn prize amount and its tier. theCounter counts revealed
     /// cells of that tier, and triggered blocks new flips while one is in progress.
     /// </summary>
     int theGift = 0;
     int theColor = 0;
     bool triggered = false;
     int theCounter = 0;

    void Awake()
    {
       targetWave = GameObject.Find("TargetWave").GetComponent<TargetWave>();
    }
    void Start () 
    {
         // Outside single-player bonus mode the whole object deactivates itself, so none of the
         // board logic runs.
         if(Setting.currentMode == GameModes.Bonus && !Setting.multiMode)
         {
            gameScript.guiBoard.SetActive(false);
            bonusGUI.SetActive(true);
            bonusGUI.transform.Find("win").gameObject.SetActive(false);
            bonusGUI.transform.Find("ticket-button/ticket-button/Label").GetComponent<UILabel>().text = Setting.playerTicket.ToString();
            bonusGUI.transform.Find("ticket-button/coin-button/Label").GetComponent<UILabel>().text = Setting.lastCoins.ToString();
            Camera.main.animation.Play("camera-bonus");
            gameScript.gameIntro = true;
         }
         else
            gameObject.SetActive(false);
    }

    /// <summary>
    /// With no tickets left, it opens the ticket popup and adds a handler to MessageBox.messageOk.
    /// Otherwise it spends one ticket and starts a round.
    /// </summary>
    public void ButtonPlay()
    {
        if(Setting.playerTicket < 1)
        {	
			TicketPopupManager.instance.showTicketPanel();
			MessageBox.messageOk += delegate(){
				GameObject.Find("Ticket").GetComponent<TicketWidow>().BtnOpenTicket();		
			};
        }
        else
        {
            gameScript.gameIntro = false;
            bonusGUI.transform.Find("ticket-button/Label").gameObject.SetActive(true);
            bonusGUI.transform.Find("win").gameObject.SetActive(false);
            bonusGUI.transform.Find("Buttons").gameObject.SetActive(false);
            bonusGUI.transform.Find("ticket-button").gameObject.SetActive(false);
            Setting.playerTicket--;
            bonusGUI.transform.Find("ticket-button/ticket-button/Label").GetComponent<UILabel>().text = Setting.playerTicket.ToString();
            // Reset has to run before Intro, so the new board is filled before play resumes.
            Reset();
            gameScript.Intro(false, true, false);
            gameScript.pauseBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Unity's editor also calls a method named Reset on components outside play mode, and the
    /// guard keeps the board code from running there.
    /// </summary>
    public void Reset()
    {
        if(!Application.isPlaying)
            return;
        triggered = false;
        theCounter = 0;
        transform.Find("FireworksEffect").gameObject.SetActive(false);
        bonusGUI.transform.Find("win/coin_particle").gameObject.SetActive(false); 
        ticketMode = false;
        if(ticketMode)
        {
            int fate = Random.Range(0,100);
            switch(fate)
            {
                case 0: theGift = 30; 
                break;	
                case 1: theGift = 20; 
                break;	
                case 2: theGift = 20; 
                break;	
                case 3: theGift = 10; 
                break;	
                case 4: theGift = 10; 
                break;	
                case 5: theGift = 10; 
                break;	
                case 6: theGift = 10; 
                break;	
                case 7: theGift = 10; 
                break;	
                case 8: theGift = 5; 
                break;	
                case 9: theGift = 5; 
                break;	
                case 10: theGift = 5; 
                break;	
                case 11: theGift = 5; 
                break;	
                case 12: theGift = 5; 
                break;	
                case 13: theGift = 5; 
                break;	
                case 14: theGift = 5; 
                break;	
                case 15: theGift = 5; 
                break;	
                case 16: theGift = 5; 
                break;	
                case 17: theGift = 5; 
                break;	
                case 18: theGift = 5; 
                break;	
                case 19: theGift = 5; 
                break;	
                case 20: theGift = 5; 
                break;	
                case 21: theGift = 5; 
                break;	
                case 22: theGift = 5; 
                break;	
                case 23: theGift = 5; 
                break;	
                case 24: theGift = 5; 
                break;
                case 25: theGift = 5; 
                break;
                case 26: theGift = 5; 
                break;
                case 27: theGift = 5; 
                break;
                case 28: theGift = 5; 
                break;
                case 29: theGift = 5; 
                break;
                case 30: theGift = 5; 
                break;
                case 31: theGift = 4; 
                break;
                case 32: theGift = 4; 
                break;
                case 33: theGift = 4; 
                break;
                case 34: theGift = 4; 
                break;
                case 35: theGift = 4; 
                break;
                case 36: theGift = 4; 
                break;
                case 37: theGift = 4; 
                break;
                case 38: theGift = 4; 
                break;
                case 39: theGift = 4; 
                break;
                case 40: theGift = 4; 
                break;
                case 41: theGift = 4; 
                break;
                case 42: theGift = 4; 
                break;
                case 43: theGift = 4; 
                break;
                case 44: theGift = 4; 
                break;
                case 45: theGift = 4; 
                break;
                case 46: theGift = 4; 
                break;
                case 47: theGift = 4; 
                break;
                case 48: theGift = 4; 
                break;
                case 49: theGift = 4; 
                break;
                case 50: theGift = 4; 
                break;
                case 51: theGift = 4; 
                break;	
                case 52: theGift = 4; 
                break;	
                case 53: theGift = 4; 
                break;	
                case 54: theGift = 3; 
                break;	
                case 55: theGift = 3; 
                break;	
                case 56: theGift = 3; 
                break;	
                case 57: theGift = 3; 
                break;	
                case 58: theGift = 3; 
                break;	
                case 59: theGift = 3; 
                break;	
                case 60: theGift = 3; 
                break;	
                case 61: theGift = 3; 
                break;	
                case 62: theGift = 3; 
                break;	
                case 63: theGift = 3; 
                break;	
                case 64: theGift = 3; 
                break;	
                case 65: theGift = 3; 
                break;	
                case 66: theGift = 3; 
                break;	
                case 67: theGift = 3; 
                break;	
                case 68: theGift = 3; 
                break;	
                case 69: theGift = 3; 
                break;	
                case 70: theGift = 3; 
                break;	
                case 71: theGift = 3; 
                break;
                case 72: theGift = 3; 
                break;
                case 73: theGift = 3; 
                break;
                case 74: theGift = 2; 
                break;
                case 75: theGift = 2; 
                break;
                case 76: theGift = 2; 
                break;
                case 77: theGift = 2; 
                break;
                case 78: theGift = 2; 
                break;
                case 79: theGift = 2; 
                break;
                case 80: theGift = 2; 
                break;
                case 81: theGift = 2; 
                break;
                case 82: theGift = 2; 
                break;
                case 83: theGift = 2; 
                break;
                case 84: theGift = 2; 
                break;
                case 85: theGift = 2; 
                break;
                case 86: theGift = 2; 
                break;
                case 87: theGift = 2; 
                break;
                case 88: theGift = 2; 
                break;
                case 89: theGift = 1; 
                break;
                case 90: theGift = 1; 
                break;
                case 91: theGift = 1; 
                break;
                case 92: theGift = 1; 
                break;
                case 93: theGift = 1; 
                break;
                case 94: theGift = 1; 
                break;
                case 95: theGift = 1; 
                break;
                case 96: theGift = 1; 
                break;
                case 97: theGift = 1; 
                break;
                case 98: theGift = 1; 
                break;
                default: theGift = 1; 
                break;
            }
        }
        else
        {
            // Draws a number from 0 to 999 and maps ranges to prizes. 0–2 gives 500000 (0.3%),
            // 3–12 gives 250000 (1%), 13–32 gives 100000, 33–82 gives 50000, 83–317 gives 20000,
            // 318–549 gives 15000, 550–749 gives 10000, 750–899 gives 5000, and the rest gives
            // 1000.
            int fate = Random.Range(0,1000);
            // Tracks which tiers are already on the board, so the decoy amounts come from tiers
            // other than the winning one.
            int[]  usedTiers = new int[6];
               
            if(fate < 3 && fate >= 0)
                {theGift = 500000; theColor = 5; usedTiers[5]++;}
            else if(fate < 13 && fate >= 3)
                {theGift = 250000; theColor = 5; usedTiers[5]++;}
            else if(fate < 33 && fate >= 13)
                {theGift = 100000; theColor = 4; usedTiers[4]++;}
            else if(fate < 83 && fate >= 33)
                {theGift = 50000; theColor = 3; usedTiers[3]++;}
            else if(fate < 318 && fate >= 83)
                {theGift = 20000; theColor = 2; usedTiers[2]++;}
            else if(fate < 550 && fate >= 318)
                {theGift = 15000; theColor = 1; usedTiers[1]++;}
            else if(fate < 750 && fate >= 550)
                {theGift = 10000; theColor = 1; usedTiers[1]++;}
            else if(fate < 900 && fate >= 750)
                {theGift = 5000; theColor = 0; usedTiers[0]++;}
            else
                {theGift = 1000; theColor = 0; usedTiers[0]++;}

            labels = new int[12];   
            labelColors = new int[12];
            // Puts the winning amount in three distinct empty cells. A cell counts as empty while
            // its label is 0, and every amount is positive.
            for(int i=0; i<3; i++)
            {
                int cellIndex = Random.Range(0,12);
                while(labels[cellIndex] > 0)
                    cellIndex = Random.Range(0,12);
                labels[cellIndex] = theGift;
                labelColors[cellIndex] = theColor;  
            }

            // Places four decoy tiers, each on two cells. Since the winning tier is excluded, no
            // other colour can reach the three matches needed to win.
            for(int i=0; i<4; i++)
            {
                int tier = Random.Range(0,usedTiers.Length);
                while(usedTiers[tier] > 0)
                    tier = Random.Range(0,usedTiers.Length);
                int currentGift = CoinGroups[tier][Random.Range(0, CoinGroups[tier].Length)];
                usedTiers[tier]++;

                for(int j=0; j<2; j++)
               {
                 int cellIndex = Random.Range(0,12);
                 while(labels[cellIndex] > 0)
                    cellIndex = Random.Range(0,12);
                 labels[cellIndex] = currentGift;
                 labelColors[cellIndex] = tier;  
               }
            }
            // Fills the last free cell with the one tier still unused: 3 + 8 + 1 covers all twelve
            // cells and all six tiers, so every retry loop can end.
            for(int l=0; l<1; l++)
            {
                int tier = Random.Range(0,usedTiers.Length);
                while(usedTiers[tier] > 0)
                    tier = Random.Range(0,usedTiers.Length);
                int currentGift = CoinGroups[tier][Random.Range(0, CoinGroups[tier].Length)];
                usedTiers[tier]++;
                int cellIndex = Random.Range(0,12);
                while(labels[cellIndex] > 0)
                    cellIndex = Random.Range(0,12);
                labels[cellIndex] = currentGift;
                labelColors[cellIndex] = tier;  
            }
            // Cells are named item-1 to item-12, so k-1 indexes the arrays. Each cell is turned
            // face down, its collider is enabled again, and it gets its colour texture and amount
            // written with thousands separators.
            for(int k=1; k<13; k++)
            {
                Transform cell = transform.Find("item-" + k);
                cell.renderer.material.SetTexture("_MainTex", question);
                if(ticketMode)
                    cell.Find("item/icon").renderer.material.SetTexture("_MainTex", ticketTexture);
                else
                    cell.Find("item/icon").renderer.material.SetTexture("_MainTex", coinTexture);
                cell.localRotation = Quaternion.Euler(Vector3.zero);
                cell.Find("item").renderer.material.SetTexture("_MainTex", textures[labelColors[k-1]]);
                cell.collider.enabled = true;
                cell.Find("item/text").GetComponent<TextMesh>().text = string.Format("{0:n0}", labels[k-1]);
            }
        }
    }

    /// <summary>
    /// Handles one cell being hit. It flips the cell away from the ball's side, and after 0.6 s it
    /// counts the cell if it belongs to the winning tier. On the third match it pays out and plays
    /// the win sequence; otherwise it unlocks so the next hit can flip.
    /// </summary>
    public  IEnumerator Triggered(GameObject g, bool left, Vector3 ballPosition) 
    {
        if(!Setting.shootEnded && !triggered)
        {
            // Takes the number after the dash in the cell name, so item-7 becomes index 6.
            int index = int.Parse(g.name.Split(new char[]{'-'})[1])-1;
            targetWave.Pulse(ballPosition, 0.5f, true);
            // Passes the tier halved with integer division, so tiers 0–1 give 0, tiers 2–3 give 1
            // and tiers 4–5 give 2.
            gameScript.ShootEnd(labelColors[index] / 2, false, false);
            if(labelColors[index] == 5)
                gameScript.Quake(2);
            // Set before the first yield, so hits on other cells while this flip runs are ignored
            // by the check above.
            triggered = true;

            // The cell turns 179 degrees about z, positive when the ball came from the left and
            // negative otherwise.
            int angle = 179 * (left ? 1 : -1);
            var tween = TweenRotation.Begin(g, 0.5f, Quaternion.Euler(0f,0f, angle));
            tween.method = UITweener.Method.EaseInOut;
            yield return new WaitForSeconds(0.3f);
            // The collider is turned off mid-flip, so an open cell can no longer trigger.
            g.collider.enabled = false;
            yield return new WaitForSeconds(0.3f);
            if(labelColors[index] == theColor)
                theCounter ++;
            if(theCounter == 3)
            {
                // Maps the winning tier to a win size: tiers 4–5 give 3 (jackpot, fireworks, heavy
                // coin burst), tiers 2–3 give 1, and tiers 0–1 give 0.
                int effectSize = (theColor > 3 ? 3 : (theColor >= 2 ? 1 : 0));
                gameScript.gameIntro = true;
                int factor = 1;
               if(ticketMode)
               {
                     bonusGUI.transform.Find("win/win-table/coin-icon").gameObject.SetActive(false);
                    bonusGUI.transform.Find("win/win-table/ticket-icon").gameObject.SetActive(true);
                    if(Setting.currentBall == 25 || Setting.currentBall == 26)
                        factor = 2;
                    Setting.playerTicket += (theGift * factor);
                    bonusGUI.transform.Find("ticket-button/ticket-button/Label").GetComponent<UILabel>().text = Setting.playerTicket.ToString();
               }
                else
                {
                    bonusGUI.transform.Find("win/win-table/ticket-icon").gameObject.SetActive(false);
                    bonusGUI.transform.Find("win/win-table/coin-icon").gameObject.SetActive(true);
                    // Ball numbers 22, 23, 25 and 26 double a coin prize, so a 20000 win adds
                    // 40000 to Setting.lastCoins.
                    if(Setting.currentBall == 22 || Setting.currentBall == 23 || Setting.currentBall == 25 || Setting.currentBall == 26)
                        factor = 2;
                    Setting.lastCoins += theGift * factor;
                    Setting.bonusPlayCount ++;
                }

                switch(effectSize)
                { 
                    case 3: bonusGUI.transform.Find("win/win-table/title").GetComponent<UILabel>().text = Localization.Get("jackpot"); Setting.UnlockAchievement(1); break;
                    case 0: bonusGUI.transform.Find("win/win-table/title").GetComponent<UILabel>().text = Localization.Get("lowWin"); break;
                    default: bonusGUI.transform.Find("win/win-table/title").GetComponent<UILabel>().text = Localization.Get("megaWin");  break;
                }

                bonusGUI.transform.Find("win/win-table/Label").GetComponent<UILabel>().text = string.Format("{0:n0}", theGift);
                // Marks the game as ended before the win animations, which keep running in this
                // coroutine.
                Setting.gameEnded = true;
                gameScript.Intro(true, true, true);
                if(effectSize == 3)
                    transform.Find("FireworksEffect").gameObject.SetActive(true);
                // The win table starts at ten times its size and hidden, then after the waits it
                // appears and shrinks back to normal scale with a bounce.
                bonusGUI.transform.Find("win/gunes").localScale = Vector3.zero;
               bonusGUI.transform.Find("win/win-table").localScale = Vector3.one * 10;
                bonusGUI.transform.Find("win").gameObject.SetActive(true);
                bonusGUI.transform.Find("win/win-table").gameObject.SetActive(false);
                yield return new WaitForSeconds(1.5f);
                TweenScale.Begin(bonusGUI.transform.Find("win/gunes").gameObject, 1f, Vector3.one).method = UITweener.Method.EaseOut;



              yield return new WaitForSeconds(0.75f);
                bonusGUI.transform.Find("win/win-table").gameObject.SetActive(true);
                TweenScale.Begin(bonusGUI.transform.Find("win/win-table").gameObject, 1f, Vector3.one).method = UITweener.Method.BounceIn;
               yield return new WaitForSeconds(0.75f);
                switch(effectSize)
                { 
                    case 3: bonusGUI.transform.Find("win/coin_particle").particleSystem.emissionRate = 75; bonusGUI.transform.Find("win/coin_particle").particleSystem.maxParticles = 300;
                        bonusGUI.transform.Find("win/coin_particle").particleSystem.startLifetime = 4; break;
                    case 0: bonusGUI.transform.Find("win/coin_particle").particleSystem.emissionRate = 10; bonusGUI.transform.Find("win/coin_particle").particleSystem.maxParticles = 10;
                        bonusGUI.transform.Find("win/coin_particle").particleSystem.startLifetime = 1; break;
                    default: bonusGUI.transform.Find("win/coin_particle").particleSystem.emissionRate = 25; bonusGUI.transform.Find("win/coin_particle").particleSystem.maxParticles = 50;
                        bonusGUI.transform.Find("win/coin_particle").particleSystem.startLifetime = 1; break;
                }

                if(!ticketMode)
                {
                    GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayCoinSound(0.5f * (effectSize+1));
                    // Counts the coin label up from the old total.
                    StartCoroutine(CountCoins(Setting.lastCoins - theGift * factor, Setting.lastCoins,  0.5f * (effectSize+1)));
                    bonusGUI.transform.Find("win/coin_particle").gameObject.SetActive(true); 
                }
                bonusGUI.transform.Find("ticket-button").gameObject.SetActive(true);
                yield return new WaitForSeconds(1);
                bonusGUI.transform.Find("Buttons").gameObject.SetActive(true);
            }
            else
                triggered = false;

        }
            
    }
    
 /// <summary>
 /// Raises the coin label from "from" to "to" in steps sized for about 60 frames per second over
 /// "time". For example, 0 to 20000 over 1 s adds 333 per frame. The final line sets the exact
 /// target, so overshoot from the last step is not shown.
 /// </summary>
 IEnumerator CountCoins(int from, int to, float time)
  {
	  TweenScale.Begin(bonusGUI.transform.Find("ticket-button/coin-button/Label").gameObject, 0.5f, Vector3.one * 1.5f);
	  int i = from;
	  int dif=(int)((to-from)/(time*60));
	  while(i<to)
	  {
		  i+=dif;
		  bonusGUI.transform.Find("ticket-button/coin-button/Label").GetComponent<UILabel>().text=i.ToString();
		  yield return new WaitForEndOfFrame();
	  }
	  bonusGUI.transform.Find("ticket-button/coin-button/Label").GetComponent<UILabel>().text=to.ToString();
	  TweenScale.Begin(bonusGUI.transform.Find("ticket-button/coin-button/Label").gameObject, 0.5f, Vector3.one);
  }
}
