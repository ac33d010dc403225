/*
 * A MonoBehaviour component with no fields or behavior.
 */
using UnityEngine;

public class MapList : MonoBehaviour
{


}
