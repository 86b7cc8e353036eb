/*
 * Process-wide static flags and counters, readable from any script without a reference.
 */
using UnityEngine;

public class StaticVariables : MonoBehaviour
{
   public static float count; 
  public static bool plow;
  public static int count2;
	public static bool day= false;
	public static bool showtime;
	public static bool moneyincrease;
}
