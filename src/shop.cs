/*
 * Forwards shop button presses to the shared build manager. Each public select method takes no
 * arguments and passes one inspector-assigned turretBlueprint to SelectTurretToBuild, so a UI
 * Button's click event can name it directly. The manager reference is read once in Start from
 * buildmanager.instance, so selections only work after Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class shop : MonoBehaviour {

    /// <summary>
    /// Cached copy of buildmanager.instance; it stays null until Start runs.
    /// </summary>
    private buildmanager Buildmanager;

    /// <summary>
    /// Each field pairs a prefab with its cost, one per entry in the shop, filled in the inspector.
    /// An unassigned field is passed on as null.
    /// </summary>
    public turretBlueprint armourhum;
    public turretBlueprint a10;
    public turretBlueprint ac130;
    public turretBlueprint obstacle;
    public turretBlueprint artillery1;
    public turretBlueprint artillery2;
    public turretBlueprint artillery3;
    public turretBlueprint autotturret;
    public turretBlueprint bobcat;
    public turretBlueprint bradley;
    public turretBlueprint buggy;
    public turretBlueprint bushmaster;
    public turretBlueprint humsand;
    public turretBlueprint landingvehicle;
    public turretBlueprint largedrone;
    public turretBlueprint lightarmour1;
    public turretBlueprint lightarmour2;
    public turretBlueprint m1a1;
    public turretBlueprint m1a2;
    public turretBlueprint mg;
    public turretBlueprint predator;
    public turretBlueprint railgunhum;
    public turretBlueprint scouthum;
    public turretBlueprint soldier;
    public turretBlueprint smalldrone;
    public turretBlueprint stryker;
    public turretBlueprint towhum;

    public Camera cam;

    public GameObject slid;

    // Use this for initialization
    void Start () {
        // If buildmanager.instance is still null here, every later select call throws a
        // NullReferenceException.
        Buildmanager = buildmanager.instance;
	}

    /// <summary>
    /// The methods are not in the same order as the fields, so when adding or changing an entry,
    /// look it up by the field name.
    /// </summary>
    public void selectarmourhum()
    {
        Buildmanager.SelectTurretToBuild(armourhum);
    }
    public void selecta10()
    {
        Buildmanager.SelectTurretToBuild(a10);
    }

    public void selectac130()
    {
        Buildmanager.SelectTurretToBuild(ac130);
    }

    public void selectartillery1()
    {
        Buildmanager.SelectTurretToBuild(artillery1);
    }

    public void selectpredator()
    {
        Buildmanager.SelectTurretToBuild(predator);
    }

    public void selectartillery2()
    {
        Buildmanager.SelectTurretToBuild(artillery2);
    }

    /// <summary>
    /// The method is spelled selecctartillery3, and a UI event bound by name has to use that
    /// spelling.
    /// </summary>
    public void selecctartillery3()
    {
        Buildmanager.SelectTurretToBuild(artillery3);
    }

    /// <summary>
    /// Maps to the autotturret field; the method and field names are spelled differently.
    /// </summary>
    public void selectautoturret()
    {
        Buildmanager.SelectTurretToBuild(autotturret);
    }

    public void selectbobcat()
    {
        Buildmanager.SelectTurretToBuild(bobcat);
    }

    public void selectbradley()
    {
        Buildmanager.SelectTurretToBuild(bradley);
    }

    public void selecthumsand()
    {
        Buildmanager.SelectTurretToBuild(humsand);
    }

    public void selectbuggy()
    {
        Buildmanager.SelectTurretToBuild(buggy);
    }

    public void selectbushmaster()
    {
        Buildmanager.SelectTurretToBuild(bushmaster);
    }
   
    /// <summary>
    /// selectlanding maps to landingvehicle.
    /// </summary>
    public void selectlanding()
    {
        Buildmanager.SelectTurretToBuild(landingvehicle);
    }

    /// <summary>
    /// The obstacle goes through the same SelectTurretToBuild call as every other entry.
    /// </summary>
    public void selectobstacle()
    {
        Buildmanager.SelectTurretToBuild(obstacle);
    }

    public void selectlargedrone()
    {
        Buildmanager.SelectTurretToBuild(largedrone);
    }

    public void selectlightarmour1()
    {
        Buildmanager.SelectTurretToBuild(lightarmour1);
    }

    public void selectlightarmour2()
    {
        Buildmanager.SelectTurretToBuild(lightarmour2);
    }

    public void selectm1a1()
    {
        Buildmanager.SelectTurretToBuild(m1a1);
    }

    public void selectm1a2()
    {
        Buildmanager.SelectTurretToBuild(m1a2);
    }

    public void selectmg()
    {
        Buildmanager.SelectTurretToBuild(mg);
    }

    /// <summary>
    /// selectrailgun maps to railgunhum.
    /// </summary>
    public void selectrailgun()
    {
        Buildmanager.SelectTurretToBuild(railgunhum);
    }

    public void selectscouthum()
    {
        Buildmanager.SelectTurretToBuild(scouthum);
    }

    public void selectsmalldrone()
    {
        Buildmanager.SelectTurretToBuild(smalldrone);
    }

    public void selectsoldier()
    {
        Buildmanager.SelectTurretToBuild(soldier);
    }

    public void selectstryker()
    {
        Buildmanager.SelectTurretToBuild(stryker);
    }

    /// <summary>
    /// selecttowhumvee maps to towhum.
    /// </summary>
    public void selecttowhumvee()
    {
        Buildmanager.SelectTurretToBuild(towhum);
    }
}
