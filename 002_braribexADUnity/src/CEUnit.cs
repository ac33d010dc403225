/*
 * Adds nothing to REUnit and only gives the unit its own type.
 */
using UnityEngine;
using UnityEngine.UI;


public class CEUnit : REUnit
{

}
