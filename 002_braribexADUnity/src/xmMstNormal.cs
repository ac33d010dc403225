/*
 * Concrete monster: each OnEnable reruns Init, resetting stats after the death sequence
 * deactivated it; Dead adds the death coroutine and a reward; the attack hits the first target's
 * damage handler 0.3 s after its animation starts.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))] 
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(xmAudioCtrl))]
[RequireComponent(typeof(UnityEngine.AI.NavMeshAgent))]
[RequireComponent(typeof(UnityEngine.AI.NavMeshObstacle))]
public class xmMstNormal : xmMstBase {
    

    void OnEnable()
    {
        Init();
    }
	#region Unitycallback
	public override void Init()
	{
		base.Init();
	}
	public override void Dead()
	{
		base.Dead();
        StartCoroutine(DeadCoroutine());
		Reward();
	}
	#endregion
	#region Attack animation
	
	[RPC]
	public override IEnumerator AttackCorouine()
	{
		// Captured before the wait, so the hit goes to whoever was first when the attack began.
		GameObject target = m_inRangedTargets[0];
		StopMove();
			
			m_audioCtrl.PlaySound("atk1");
			m_anim.Play("attack1");
			yield return new WaitForSeconds(0.3f);
			if(xmGameManager.Instance.GetDamagedAction(target)!=null)
			xmGameManager.Instance.GetDamagedAction(target)(m_mstInfor.Damage,0);

            base.StopAtk();
	}
	#endregion
}
