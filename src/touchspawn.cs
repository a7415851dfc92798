/*
 * Turns touch input into building, selling and upgrading of defense objects on the field. Update
 * walks every touch each frame. With no defense chosen, a raycast under the finger can select a
 * placed "Player" object for sale or upgrade, hide the sell controls, or trigger a healthGiveBack.
 * With a defense chosen, the ray drags a preview over "ground", the switch on whichIsActive picks
 * the preview and the prefab, and lifting the finger opens the buy prompt and stores the placement
 * hit. UI methods then act on the shared fields: ChangeActiveto… must set soldierchosen,
 * whichIsActive and towerCost before a drag, and buildIt, forceFalsebool, Sell and the upgrade
 * calls read what Update left in tempRayHit and sellTower.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A MonoBehaviour, so Unity calls Awake, Start and Update on its own; the public parameterless
/// methods further down can be bound to UI button OnClick events, which is how the menu drives this
/// state.
/// </summary>
public class touchspawn : MonoBehaviour {
	/// <summary>
	/// Static, so one value is shared by all touchspawn instances and other scripts can reach it as
	/// touchspawn.build; Start resets it to false each time a touchspawn starts.
	/// </summary>
	public static bool build; // for moving an object with your finger 
    /// <summary>
    /// Static like build, so it belongs to the class rather than to one component.
    /// </summary>
    public static bool leaveopen; // for wall to face you when close
	/// <summary>
	/// soldierchosen picks which half of Update handles a touch: false means taps inspect what is
	/// already placed, true means the touch drags the preview. Only an affordable ChangeActiveto…
	/// press sets it true. storeRayHit is a latch: after the first touch end with a defense chosen
	/// it holds true, so later touch ends keep the stored hit until forceFalsebool or buildIt clear
	/// it.
	/// </summary>
	public bool soldierchosen, storeRayHit; // is the soldier chosen, bought?
	/// <summary>
	/// Largest distance given to every Physics.Raycast in Update; a target farther away counts as
	/// no hit, so the steps that need a hit are skipped for that touch.
	/// </summary>
	public float zlength; // the range of the raycast
	/// <summary>
	/// turret is the prefab buildIt instantiates; the switch in Update sets it on every frame of a
	/// drag from whichIsActive. buyprompt opens when a touch ends with a defense chosen, and Start,
	/// forceFalsebool and buildIt hide it.
	/// </summary>
	public GameObject turret, buyprompt,sellprompt,upgradprompt;//which defense prefab that needs to instantiate, the buy prompt, the sell prompt, upgrade prompt
	/// <summary>
	/// Both are structs. Every raycast in Update writes rayhit again, so it only holds the latest
	/// touch, while tempRayHit keeps the spot chosen when the finger lifted.
	/// </summary>
	public RaycastHit rayhit, tempRayHit; // rayhit to get location supposed to be attached to, temprayhit stores where the rayhit is briefly
	/// <summary>
	/// Rebuilt from the touch position before each raycast, so it only describes the touch handled
	/// last.
	/// </summary>
	public Ray ray; //ray to cast to input
	/// <summary>
	/// towerCost is written by whichever ChangeActiveto… button was pressed last, even when the
	/// player cannot afford it, and buildIt checks it against money again. sellCost is half the
	/// stored cost in integer division, so a cost of 75 sells for 37 and a cost of 10 for 5.
	/// </summary>
	public int towerCost, sellCost, UpgradeCost; //cost of each tower, cost of selling, and upgrade cost
	/// <summary>
	/// sellbutton and cancelSell are shown together when a placed object is tapped and hidden
	/// together by Sell, CloseSell, a tap on a non-Player object and the start of a ground drag.
	/// </summary>
	public GameObject spawnbutton, closebutton, sellbutton, cancelSell; // buttons for opening close and cancel
	/// <summary>
	/// Sell, CloseSell and a tap on a non-Player object while no object is selected all hide these
	/// three together.
	/// </summary>
	public GameObject upgradeHealth, upgradeFire,UpgradeDamage; // 3 buttons for upgrades
	/// <summary>
	/// Hidden while a preview is dragged over ground. SpawnShow shows it, Switchbool hides it, and
	/// buildIt restores it to match whether closebutton is showing.
	/// </summary>
	public GameObject pieces;//defense buttons
	/// <summary>
	/// The object moved under the finger during a drag, placed at yheight. forceFalsebool and
	/// buildIt send it back to defensewait.
	/// </summary>
	public GameObject defensepieceshow;// defense displayed over field piece
	/// <summary>
	/// Set only in Update when a placed Player object is tapped. Sell and the three upgrade methods
	/// all act on it, so a tap must have set it before those buttons are used.
	/// </summary>
	public GameObject sellTower;// what tower is to be sold, upgrded
    // instantiated tower prefabs
	public GameObject pistol;
    public GameObject shotgun;
    public GameObject sniper;
    public GameObject rifle;
    public GameObject assault;
    public GameObject rocket;
    public GameObject sub;
    public GameObject flamethrow;
    public GameObject minigun;
    public GameObject humvee;
    public GameObject smallapc;
    public GameObject bigapc;
    public GameObject troopcar;
    public GameObject tank1;
    public GameObject tank2;
    public GameObject drone;
    public GameObject ac130;
    public GameObject fieldgun;
    public GameObject hedgehog;
    public GameObject fence;
    public GameObject wall;
    public GameObject c4;
    public GameObject tower;
    public GameObject sandbag;
    public GameObject radar;
    public GameObject pumpjack;
    // actual prefab turrets
    public GameObject RealPistol;
    public GameObject RealShotgun;
    public GameObject RealSniper;
    public GameObject RealAssault;
    public GameObject RealRocket;
    public GameObject RealSub;
    public GameObject RealFlame;
    public GameObject RealMini;
    public GameObject RealRifle;
    public GameObject RealFieldGun;
    public GameObject RealTank1;
    public GameObject RealTank2;
    public GameObject RealHumvee;
    public GameObject RealSmallApc;
    public GameObject RealBigApc;
    public GameObject RealDrone;
    public GameObject RealAc130;
    public GameObject RealTroopCar;
    public GameObject realWall;
    public GameObject realFence;
    public GameObject realHedgehog;
    public GameObject realSandbag;
    public GameObject realTower;
    public GameObject realC4;
    public GameObject realRadar;
    public GameObject realPumpJack;
    /// <summary>
    /// Chooses the switch case in Update. Start sets it to 1, and ChangeActivetoN sets it to N only
    /// when N is affordable. A value outside 1 to 26 matches no case, so turret and the previews
    /// stay as they were.
    /// </summary>
    public int whichIsActive;
    /// <summary>
    /// Parking place for the preview while nothing is being placed; forceFalsebool and buildIt move
    /// defensepieceshow here.
    /// </summary>
    public Transform defensewait; // transform to set defensive pieces to, where they originally stay
    /// <summary>
    /// Its currentmoney is compared in each ChangeActiveto… and in buildIt, lowered by buildIt and
    /// raised by Sell.
    /// </summary>
    public moneymanager moneymanager; // current money in game
    /// <summary>
    /// 1 &lt;&lt; 19 is 524288, a mask with only bit 19 set, so as a layer mask it selects physics
    /// layer 19 alone.
    /// </summary>
    public int layermask = 1 << 19;
    /// <summary>
    /// SellText and the three upgrade texts are filled when a placed object is tapped: a "+"
    /// followed by the number, for example "+35" for a tower that cost 70.
    /// </summary>
    public Text SellText;
    public Text upgradeDamText;
    public Text upgradeFireText;
    public Text upgradeHealthText;
    /// <summary>
    /// True while a placed object is selected, and also after a touch ends with a defense chosen.
    /// While true, a tap on a non-Player object does not hide the sell buttons and the ground
    /// branch does not move the preview. Sell, CloseSell and each frame of the drag switch set it
    /// back to false.
    /// </summary>
    public bool sellIsUp; // if this is true the player is smart enough to know it is their turret they are about to sell. 

    /// <summary>
    /// buttonClick plays for Switchbool, forceFalsebool, SpawnShow and CloseSell; sellit plays in
    /// Sell; buildit plays each time buildIt runs, even when nothing can be bought.
    /// </summary>
    public AudioSource buttonClick, sellit, buildit; // AUDIO sounds when you press a button, when you sell an object, when you build an object
    /// <summary>
    /// Read in Awake, so it has to be set before Awake runs, for example in the Inspector, to take
    /// effect there.
    /// </summary>
    public bool tut; // is this the tutorial?
    /// <summary>
    /// In the tutorial, case 1 of the drag hides this and a successful buildIt shows it again.
    /// </summary>
    public GameObject display;// tutorial object 
    /// <summary>
    /// When tut is true, Awake replaces this reference with the wavespawner3 on the same GameObject
    /// and disables it; that GameObject then has to carry one.
    /// </summary>
    public wavespawner3 wavespawner3;// second wave spawner for tut only
    /// <summary>
    /// After a tutorial build, buildIt calls its Switche.
    /// </summary>
    public controlTut controlTut; // class for tutorial that handles the"Pass Bool"s and the touchspawn - wavespawner communication
    /// <summary>
    /// buildIt writes the tutorial hint here after a tutorial build.
    /// </summary>
    public Text displaytext; // text to display on tutorial
     /// <summary>
     /// Y used for the preview and for each built object in place of the hit point's Y, so height
     /// stays fixed whatever the ground height at the touched spot.
     /// </summary>
     public float yheight; // set defense pieces height off ground so they don't go under
    
	/// <summary>
	/// Awake runs before Start on this component, so the tutorial spawner is already disabled
	/// before the first frame.
	/// </summary>
	public void Awake(){
		if(tut){ 
			wavespawner3 = GetComponent<wavespawner3>();
			wavespawner3.enabled = false;
		}
	}
	// Use this for initialization
	void Start () {
		build = false; // touchspawn script allows you to put object down onto field
		soldierchosen = false;
		// Cleared so the first touch end after a choice copies its hit into tempRayHit.
		storeRayHit = false;
		// Hidden until a touch ends while a defense is chosen.
		buyprompt.SetActive (false);
		whichIsActive = 1; // default is the pistol
		// The first tap on a non-Player object can then hide the sell and upgrade buttons.
		sellIsUp = false; // player cannot see any options to sell something
	}
	
	// Update is called once per frame
	void Update () {
		// With no touches touchCount is 0 and Update does nothing. With several fingers the
		// touches run in order in one frame, so a later touch overwrites rayhit, sellTower and the
		// texts set by an earlier one.
		for (int i = 0; i < Input.touchCount; ++i ) { // for each touch on the screen
            // if you do not have a tower chosen from the buy menu
            if (soldierchosen == false) { 
                // Camera.main is the first enabled camera tagged MainCamera; the ray starts at
                // that camera and passes through the touch's screen point.
                ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position); // you can see if there is already a tower on the spot you clicked
                // No layer mask is passed, so the default raycast layers apply and only the
                // nearest collider within zlength ends up in rayhit.
                if (Physics.Raycast(ray, out rayhit, zlength)) { // bullet style raycast
                    // The tag is tested first, so attachedRigidbody is read only for Player hits,
                    // and those colliders need a Rigidbody. A mass of exactly 20 marks the health
                    // pickup, handled in the last branch below.
                    if (rayhit.collider.tag == "Player" && rayhit.collider.attachedRigidbody.mass != 20) { // if you hit a player (but not healthGiveback)
                        sellIsUp = true; // you can now see the sell display
                        sellTower = rayhit.collider.gameObject; // the object you clicked on is going to be sold or well potentially upgraded
                        // The tapped object needs a playerhealth component; its cost comes from
                        // buildIt, so a pistol bought for 20 shows +10 here.
                        sellCost = rayhit.collider.GetComponent<playerhealth>().cost / 2; // the sell cost is half of the original cost of the tower
                        SellText.text = "+" + sellCost; // pad the display for the sell text
                        sellbutton.SetActive(true); // player can now see sell button
                        cancelSell.SetActive(true); // player can now see cancel button
                        // Needs a playergunselect on the tapped object as well as playerhealth;
                        // these texts show third-tier prices, not the sell amount.
                        upgradeHealthText.text = "+" + sellTower.GetComponent<playerhealth>().upgradcost3; // change the 3rd tier cost for health
                        upgradeDamText.text = "+" + sellTower.GetComponent<playergunselect>().upgradcost3dam; // change the 3rd tier cost for damage
                        upgradeFireText.text = "+" + sellTower.GetComponent<playergunselect>().upgradcost3fire; // change the 3rd tier cost for fire
                    } // if the object I clicked on is not a player
                    else if (rayhit.collider.tag != "Player" && sellIsUp == false) {
                        sellbutton.SetActive(false); // there is nothing to sell here so player should not be able to see the sell button
                        cancelSell.SetActive(false); // or the cancel button
                        upgradeFire.SetActive(false); // or any of the upgrade buttons
                        UpgradeDamage.SetActive(false);
                        upgradeHealth.SetActive(false);
                    } // if you click on a health give back
                    else if (rayhit.collider.tag == "Player" && rayhit.collider.attachedRigidbody.mass == 20) {
                        rayhit.collider.GetComponent<healthGiveBack>().Give(); // you get health for running into health give backs
                    }
                }
            }
            // if you have chosen a turret
            if (soldierchosen == true) {
                // The frame on which the touch ends skips the drag and is handled by the block
                // after this one.
                if (Input.GetTouch(i).phase != TouchPhase.Ended) { // if you don't stop clicking
                    ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position); // find where you are pointing
                    if (Physics.Raycast(ray, out rayhit, zlength)) { // bullet style ray cast
                        // The preview only follows the finger over ground and only while sellIsUp
                        // is false. Just after a touch end sellIsUp is true, so a new touch first
                        // runs the switch, which clears it, and the preview moves from the next
                        // frame.
                        if (rayhit.collider.tag == "ground" && sellIsUp == false) { // if you are making a tower and not trying to upgrade a tower and you find ground to build on
                            sellbutton.SetActive(false); // don't show the sell stuff
                            cancelSell.SetActive(false);
                            // While the buy prompt is open the preview stays still, so the spot
                            // being confirmed does not move under a stray touch.
                            if (buyprompt.activeInHierarchy == false) { // if you don't want to buy this tower
                                pieces.SetActive(false); // hide the defense piece buttons
                                // Only x and z come from the hit; y is always yheight.
                                defensepieceshow.transform.position = new Vector3(rayhit.point.x, yheight, rayhit.point.z); // move the displayed defense piece to where you are pointing
                            }
                        }
                    }

                    // Runs on every frame of the drag, even when the raycast hit nothing, so
                    // turret and the visible preview follow whichIsActive and sellIsUp is cleared
                    // each frame.
                    switch (whichIsActive) {
                        // Pistol, picked by ChangeActiveto1 at a cost of 20.
                        case 1:
                        // Only this case hides the tutorial display; a tutorial build shows it
                        // again in buildIt.
                        if(tut ==true){
							display.SetActive(false);
						}
                            pistol.SetActive(true);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            // Clearing this lets the ground branch move the preview on the next
                            // frame.
                            sellIsUp = false;
                            // buildIt instantiates whatever turret holds when the buy button is
                            // pressed.
                            turret = RealPistol;
                            break;
                        // Shotgun, picked by ChangeActiveto2 for 70, which sells back for 35.
                        case 2:
                            pistol.SetActive(false);
                            shotgun.SetActive(true);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealShotgun;
                            break;
                        // Sniper from ChangeActiveto3 for 80; selling returns 40.
                        case 3:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(true);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealSniper;
                            break;
                        // Rifle preview with RealRifle, chosen by ChangeActiveto4 for 70.
                        case 4:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(true);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealRifle;
                            break;
                        // Assault from ChangeActiveto5, also 70.
                        case 5:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(true);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealAssault;
                            break;
                        // Rocket from ChangeActiveto6 for 60, selling for 30.
                        case 6:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(true);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealRocket;
                            break;
                        // Sub preview and RealSub, chosen by ChangeActiveto7 for 50, which sells
                        // for 25.
                        case 7:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(true);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealSub;
                            break;
                        // Flamethrower preview paired with RealFlame, from ChangeActiveto8 at 80.
                        case 8:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(true);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealFlame;
                            break;
                        // Minigun preview paired with RealMini, from ChangeActiveto9 at 200,
                        // selling for 100.
                        case 9:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(true);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealMini;
                            break;
                        // Case 10 is the field gun, not the troop car that follows it in the field
                        // list; ChangeActiveto10 prices it at 150.
                        case 10:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(true);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealFieldGun;
                            break;
                        // Case 11 is the troop car, from ChangeActiveto11 for 150.
                        case 11:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(true);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealTroopCar;
                            break;
                        // Humvee from ChangeActiveto12 for 250; integer halving sells it for 125.
                        case 12:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(true);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealHumvee;
                            break;
                        // Small APC from ChangeActiveto13 for 270, which sells for 135.
                        case 13:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(true);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealSmallApc;
                            break;
                        // Big APC from ChangeActiveto14 for 350, which sells for 175.
                        case 14:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(true);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealBigApc;
                            break;
                        // First tank from ChangeActiveto15 for 400.
                        case 15:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(true);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealTank1;
                            break;
                        // Second tank from ChangeActiveto16 for 450, which sells for 225.
                        case 16:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(true);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealTank2;
                            break;
                        // Drone from ChangeActiveto17 for 650, which sells for 325.
                        case 17:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(true);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealDrone;
                            break;
                        // AC130 from ChangeActiveto18 for 1000, the highest price here, selling
                        // for 500.
                        case 18:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(true);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = RealAc130;
                            break;
                        // Hedgehog from ChangeActiveto19 for 10, which sells for 5.
                        case 19:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(true);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = realHedgehog;
                            break;
                        // Case 20 is the fence, from ChangeActiveto20 for 10.
                        case 20:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(true);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = realFence;
                            break;
                        // Case 21 is the wall, from ChangeActiveto21 for 20.
                        case 21:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(true);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = realWall;
                            break;
                        // Case 22 is the tower, from ChangeActiveto22 for 170.
                        case 22:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(true);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = realTower;
                            break;
                        // Case 23 is the radar, also 170, from ChangeActiveto23.
                        case 23:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(true);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = realRadar;
                            break;
                        // Case 24 is the sandbag, 10 from ChangeActiveto24.
                        case 24:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(true);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = realSandbag;
                            break;
                        // Case 25 is the C4, 10 from ChangeActiveto25.
                        case 25:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(true);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(false);
                            sellIsUp = false;
                            turret = realC4;
                            break;
                        // Case 26 is the pump jack, set by ChangeActivateto26 for 120.
                        case 26:
                            pistol.SetActive(false);
                            shotgun.SetActive(false);
                            sniper.SetActive(false);
                            rifle.SetActive(false);
                            assault.SetActive(false);
                            rocket.SetActive(false);
                            sub.SetActive(false);
                            flamethrow.SetActive(false);
                            minigun.SetActive(false);
                            humvee.SetActive(false);
                            smallapc.SetActive(false);
                            bigapc.SetActive(false);
                            troopcar.SetActive(false);
                            tank1.SetActive(false);
                            tank2.SetActive(false);
                            drone.SetActive(false);
                            fieldgun.SetActive(false);
                            ac130.SetActive(false);
                            hedgehog.SetActive(false);
                            sandbag.SetActive(false);
                            wall.SetActive(false);
                            fence.SetActive(false);
                            c4.SetActive(false);
                            radar.SetActive(false);
                            tower.SetActive(false);
                            pumpjack.SetActive(true);
                            sellIsUp = false;
                            turret = realPumpJack;
                            break;
                    }

                }
            }
            // if you lift your finger off the screen
            if (Input.GetTouch (i).phase == TouchPhase.Ended && soldierchosen == true) {
				// Showing the prompt also stops the preview, because the ground branch checks
				// whether buyprompt is active.
				buyprompt.SetActive(true); // ask if you want to buy or not
				// Set after the switch had cleared it on earlier frames, so from here on
				// non-Player taps leave the sell buttons alone until a new drag frame clears it
				// again.
				sellIsUp = true; // to differentiate between building something and trying to sell
				if(storeRayHit == false){
					// RaycastHit is a struct, so this keeps its own copy of the hit. rayhit is
					// overwritten by every later raycast, and tempRayHit is the one buildIt() uses
					// for placement. When the last ray met something other than ground, or nothing,
					// the defense goes where the preview shows.
					tempRayHit = rayhit; // storing off rayhit
					if (rayhit.collider == null || rayhit.collider.tag != "ground") {
						// The preview already sits at yheight, and buildIt uses only x and z, so
						// the stored y has no effect on placement.
						tempRayHit.point = defensepieceshow.transform.position;
					}
					// Because the latch stays set, more touch ends while the prompt is open keep
					// the first stored spot.
					storeRayHit = true; // that it has been done before if you want to fix it by going back
				}
			}
		}
	}
	//button functions
	public void Switchbool(){ // spawn defense piece button
		buttonClick.Play ();
		pieces.SetActive (false);
		spawnbutton.SetActive (true);
		closebutton.SetActive(false);
	}
	/// <summary>
	/// Cancels a choice: taps go back to selecting placed objects, the next touch end records a
	/// fresh hit because storeRayHit is cleared, and the preview is parked at defensewait.
	/// </summary>
	public void forceFalsebool(){ // back button in case you pick the wrong tower
		buttonClick.Play ();
		soldierchosen = false;
		buyprompt.SetActive (false);
		storeRayHit = false;
		defensepieceshow.transform.position = defensewait.position;
	}
	/// <summary>
	/// The buy button: it reads soldierchosen, towerCost, turret and tempRayHit as Update and the
	/// last ChangeActiveto… left them, so a touch end has to have stored tempRayHit first.
	/// </summary>
	public void buildIt(){ // the buy button
		buildit.Play();
		buyprompt.SetActive (false);
		// Money is checked again because it can change between choosing and confirming. With 60
		// money and a cost of 70, nothing is built or charged, and soldierchosen stays true so the
		// player can drag and try again.
		if (soldierchosen == true &&  moneymanager.currentmoney >= towerCost) { // if you want to buy it, and have the money
            // Placed at the stored x and z, at yheight, with no rotation; whichever prefab turret
            // held gets built.
            GameObject built = Instantiate (turret, new Vector3 (tempRayHit.point.x, yheight, tempRayHit.point.z), Quaternion.identity); // print it where you want to
            // set tutorial back on
            if(tut == true) {
                // Tutorial only: the hint comes back with new text and controlTut.Switche moves
                // the tutorial on.
                display.SetActive(true);
                displaytext.text = "You can use the black scroll bar to cycle through different towers";
                controlTut.Switche();
            }
            

            // Charged after the object exists; with 100 money a 70 cost leaves 30.
            moneymanager.currentmoney -= towerCost; // remove money
            // The built prefab needs a playerhealth component. Update and Sell halve this stored
            // value for the sell price, so the price paid here drives the refund.
            built.GetComponent<playerhealth> ().cost = towerCost; // store off the cost in its sell cost, in case you sell in the future
            soldierchosen = false; // scroll through menu
		}
		// Runs whether or not anything was bought, so the next touch end records a new spot.
		storeRayHit = false; // this raycast was dealt with, don't do it again
		// closebutton is visible only after SpawnShow and hidden by Switchbool, so its state tells
		// whether the defense menu was open.
		if (closebutton.activeInHierarchy == true) { // display all defense if you were looking at all defense beofre clicking spawndefense button
			pieces.SetActive (true);
		} else if (closebutton.activeInHierarchy == false) { // display nothing if you were looking at nothing
			pieces.SetActive (false);
		}
		defensepieceshow.transform.position =defensewait.position; // display nothing
	}
	// button that opens and closes the defense menu
	public void SpawnShow(){
		// Opens the defense menu; Switchbool undoes these three changes.
		spawnbutton.SetActive (false);
		closebutton.SetActive (true);
		pieces.SetActive (true);
		buttonClick.Play ();
	}
	// defensive piece buttons
	public void ChangeActiveto1(){
		// Each ChangeActiveto… follows this pattern: towerCost is written first even if too high,
		// then an affordable choice sets soldierchosen and whichIsActive, and an unaffordable one
		// clears soldierchosen and leaves whichIsActive as before. With 15 money this pistol press
		// leaves towerCost 20 and cancels any earlier choice.
		towerCost = 20;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 1;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
	}
	/// <summary>
	/// Shotgun at 70; with exactly 70 money the less-or-equal test still allows the choice.
	/// </summary>
	public void ChangeActiveto2(){
		towerCost = 70;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 2;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}

	}
	/// <summary>
	/// Sniper at 80, leading to case 3 in the drag switch.
	/// </summary>
	public void ChangeActiveto3(){
		towerCost = 80;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 3;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Rifle at 70, which the switch maps to RealRifle in case 4.
	/// </summary>
	public void ChangeActiveto4(){
		towerCost = 70;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 4;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Assault at 70, case 5.
	/// </summary>
	public void ChangeActiveto5(){
		towerCost = 70;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 5;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Rocket at 60, case 6; a stored cost of 60 sells back for 30.
	/// </summary>
	public void ChangeActiveto6() {
		towerCost = 60;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 6;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Sub at 50, case 7.
	/// </summary>
	public void ChangeActiveto7(){
		towerCost = 50;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 7;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Flamethrower at 80, case 8.
	/// </summary>
	public void ChangeActiveto8(){
		towerCost = 80;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 8;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Minigun at 200, case 9.
	/// </summary>
	public void ChangeActiveto9(){
		towerCost = 200;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 9;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Field gun at 150, case 10.
	/// </summary>
	public void ChangeActiveto10(){
		towerCost = 150;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 10;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Troop car at 150, case 11.
	/// </summary>
	public void ChangeActiveto11(){
		towerCost = 150;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 11;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Humvee at 250, case 12.
	/// </summary>
	public void ChangeActiveto12(){
		towerCost = 250;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 12;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Small APC at 270, case 13.
	/// </summary>
	public void ChangeActiveto13(){
		towerCost = 270;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 13;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Big APC at 350, case 14.
	/// </summary>
	public void ChangeActiveto14(){
		towerCost = 350;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 14;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// First tank at 400, case 15.
	/// </summary>
	public void ChangeActiveto15(){
		towerCost = 400;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 15;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Second tank at 450, case 16.
	/// </summary>
	public void ChangeActiveto16(){
		towerCost = 450;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 16;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Drone at 650, case 17.
	/// </summary>
	public void ChangeActiveto17(){
		towerCost = 650;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 17;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// AC130 at 1000, case 18; with 999 money this only clears soldierchosen.
	/// </summary>
	public void ChangeActiveto18(){
		towerCost = 1000;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 18;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Hedgehog at 10, case 19.
	/// </summary>
	public void ChangeActiveto19() {
		towerCost = 10;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 19;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Fence at 10, case 20.
	/// </summary>
	public void ChangeActiveto20(){
		towerCost = 10;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 20;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Wall at 20, case 21.
	/// </summary>
	public void ChangeActiveto21(){
		towerCost = 20;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 21;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Tower at 170, case 22.
	/// </summary>
	public void ChangeActiveto22(){
		towerCost = 170;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 22;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Radar at 170, case 23.
	/// </summary>
	public void ChangeActiveto23(){
		towerCost = 170;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 23;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Sandbag at 10, case 24.
	/// </summary>
	public void ChangeActiveto24(){
		towerCost = 10;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 24;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// C4 at 10, case 25.
	/// </summary>
	public void ChangeActiveto25(){
		towerCost = 10;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 25;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}
	/// <summary>
	/// Pump jack at 120, case 26; UI events have to name this method exactly as it is spelled.
	/// </summary>
	public void ChangeActivateto26(){
		towerCost = 120;
		if (towerCost <= moneymanager.currentmoney) {
			soldierchosen = true;
			whichIsActive = 26;
		} else if(towerCost > moneymanager.currentmoney){
			soldierchosen = false;
		}
		
	}

	// sell button
	public void Sell(){
		// Needs a sellTower set by a tap. The refund is worked out again from playerhealth.cost
		// with the same halving Update used for the label, so a tower that cost 270 pays back 135.
		sellIsUp = false; // stop display sell menu
		sellit.Play (); // sell noise
		sellCost = sellTower.GetComponent<playerhealth> ().cost/2; // figure sell cost
		moneymanager.currentmoney += sellCost; // add money by sell cost
		// Unity destroys the object at the end of the frame, and afterwards sellTower compares
		// equal to null, so upgrades need a new tap to select something.
		Destroy(sellTower); // destroy tower
		sellbutton.SetActive (false); // stop display sell
		cancelSell.SetActive (false); //stop display cancel
		upgradeFire.SetActive (false); // stop display buttons
		upgradeHealth.SetActive (false); // stop display buttons
		UpgradeDamage.SetActive (false); // stop display buttons
	}
	// upgrade fire time function
	public void UpgradeFireTime(){
		// GetComponent returns null when the selected object has no playergunselect, so this
		// button needs a selected object that carries one.
		sellTower.GetComponent<playergunselect> ().UpgradeFireTime (); // call playergunselect if I am trying to upgrade the turrets (if they can) fire time
	}
	// upgrade health function
	public void UpgradeHealth(){
		// The selected object needs a playerhealth; HealthBump on that component decides whether
		// the upgrade happens.
		sellTower.GetComponent<playerhealth> ().HealthBump (); // call playerhealth to upgrade health if I am trying to upgrade the turret (if I can);
	}
	// upgrade damage function
	public void UpgradeDam(){
		// Like UpgradeFireTime, it needs a playergunselect on the selected object.
		sellTower.GetComponent<playergunselect> ().UpgradeFireDamage (); //call playergunselect to upgrade damage
	}
	// close the sell options
	public void CloseSell(){
		// Closes the menu without selling; sellTower keeps its reference, and clearing sellIsUp
		// lets the next non-Player tap hide these buttons again.
		sellIsUp = false; // you are no longer in the sell state
		buttonClick.Play (); // click noise
		sellbutton.SetActive (false); // stop display sell button
		cancelSell.SetActive (false); // stop display cancel button
		upgradeFire.SetActive (false); // stop display upgrades
		upgradeHealth.SetActive (false);
		UpgradeDamage.SetActive (false);
	}
}
