/*
 * Contract for objects that take hits: one call applies damage for a hit count, the other plays a
 * damage effect.
 */
using UnityEngine;

public interface IAttackedable
{
    void DamagedAction(int hitCount);
    void DamagedEffect();
}
