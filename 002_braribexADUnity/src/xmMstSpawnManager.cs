/*
 * An empty component with no members, so attaching it adds nothing.
 */
using UnityEngine;

public class xmMstSpawnManager : MonoBehaviour {
}
