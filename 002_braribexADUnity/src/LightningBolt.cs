/*
 * Marks a projectile as a lightning bolt; xmProjectileNormalTest keeps a reference to it and
 * reads nothing from it.
 */
using UnityEngine;

public class LightningBolt : MonoBehaviour
{
}
