/*
 * A plain component with no members and no panel registration.
 */
using UnityEngine;
using UnityEngine.UI;
public class xmPanelLeaderboard : MonoBehaviour {

   
   
}
