/// <summary>
/// Enemy health: the same startinghealth, currenthealth and TakeDamage as basehealth.
/// </summary>
public class health : basehealth {

}
