/*
 * Base monster behaviour for subclasses such as xmMstNormal: Init loads stats through xmDataReader
 * into MstInfo, registers the Damaged handler with xmGameManager and starts a bouncing drop, after
 * which Update waits until the monster is grounded and then works on the first entry of
 * m_inRangedTargets, turning and attacking inside attack range or starting to move outside it.
 * Targets come from the range trigger and CheckAim, which pick players, or other monsters while
 * confused. Slowdown, confusion and freezing are timed coroutines. Death removes the monster from
 * the manager's lists and a death coroutine deactivates it.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using System;
public class xmMstBase : MonoBehaviour {
	public MstAnimState m_animState=MstAnimState.Idle;
	public EnemyType m_enemyType;
	public float m_Height;
	public Transform thisT;
	public Animator m_anim;
	public xmAudioCtrl m_audioCtrl;
	public bool m_IsSpawned=false;
	public int m_level;
	public MstInfo m_mstInfor;
	protected float m_originalSpeed;
	protected int m_originalHealth;
	public bool m_isAttacking=false;
	protected bool m_isAttacked=false;
	public bool m_IsDead=false;
	public Transform m_targetT;
	public List<GameObject> m_inRangedTargets=new List<GameObject>();
	public bool m_IsMoving=false;
	public bool m_isDeading=false;
	public bool m_isFrozen=false;
	public bool m_isSlowdown=false;
	public bool m_isConfused=false;
	public bool m_isOnGround=false;
	/// <summary>
	/// 怪物下落速度
	/// </summary>
	private float DownSpeed;
	/// <summary>
	/// Bounces left in JumpOut; Update skips grounding until this reaches 0.
	/// </summary>
	public int DownTimes=4;
	public SphereCollider m_checkRangeCollider;
	public Collider m_BaseCollider;
	/// <summary>
	/// 用于计时锁
	/// </summary>
	public float currentTime;
	private float beforeFrozenSpeed;
	private float beforeSlowdownSpeed;
	public float slowDownPer;
	private bool beforeForezenIsAtking;
	private Rigidbody rigidbody;
	/// <summary>
	/// Per-renderer material instances collected by InitRef, shadow materials excluded; Slowdown
	/// recolours these.
	/// </summary>
	public List<Material> TextureMats=new List<Material>();

    /// <summary>
    /// False while JumpOut runs, so Update skips targeting, attacking and its zero-health death
    /// check until the bounces end.
    /// </summary>
    protected bool m_AIMovable;
	#region Events
	public UnityAction<int,int> DamagedAction;
	public UnityAction<bool> ConfusedAction;
	public UnityAction DeadAction;
	protected UnityAction DestroyAction;
	#endregion

	#region Unitycallback
	public virtual void Init()
	{
		gameObject.layer=10;
		m_level=xmGameSettings.m_playerLevel;
		currentTime=Time.time;
		m_checkRangeCollider.enabled=true;
		m_isOnGround=false;
		m_IsDead=false;
		m_BaseCollider.enabled=true;
		// Stats are reloaded on each Init, so health and speed go back to the data values whenever
		// the monster is set up again.
		SetMstData(m_enemyType,m_level);
		// Keyed by the game object so damage aimed at this object reaches Damaged.
		xmGameManager.Instance.m_DamagedPool[gameObject]=DamagedAction;
		StopAtk();
		StartCoroutine(JumpOut());
	}
	
	IEnumerator JumpOut()
	{
		DownSpeed=0;
		DownTimes=4;
		m_AIMovable=false;
		while(DownTimes>0)
		{
			// Speed grows by 0.5*deltaTime per frame; below y 0 the monster is set to y 0 and the
			// speed flips to 60% of itself, e.g. 0.2 becomes -0.12, reversing its motion until
			// growth turns it back. Four impacts end the drop.
			DownSpeed+=Time.deltaTime*0.5f;
			thisT.Translate(Vector3.down*DownSpeed);
			m_AIMovable=false;
			
			if(thisT.position.y<0)
			{
				thisT.position=new Vector3(thisT.position.x,0,thisT.position.z);
				DownSpeed=-DownSpeed*0.6f;
				DownTimes--;
			}
			
			yield return null;
		}
		m_AIMovable=true;
	}
	
	public void InitRef()
	{
		thisT=transform;
		m_anim=GetComponent<Animator>();
		m_audioCtrl=GetComponent<xmAudioCtrl>();
		rigidbody=GetComponent<Rigidbody>();
		m_BaseCollider=GetComponent<Collider>();
		m_checkRangeCollider=GetComponent<SphereCollider>();

		// Renderer.materials returns per-renderer instances named with an " (Instance)" suffix, so
		// tinting them affects only this monster; the shadow material is skipped.
		Renderer[] skinRends=GetComponentsInChildren<SkinnedMeshRenderer>();
		Renderer[] meshRends=GetComponentsInChildren<MeshRenderer>();
		
		for(int i=0;i<skinRends.Length;i++)
		{
			foreach(Material m in skinRends[i].materials)
			{
				if(m.name.Equals("shadow (Instance)"))
					continue;
				TextureMats.Add(m);
			}
		}
		
		for(int i=0;i<meshRends.Length;i++)
		{
			foreach(Material m in meshRends[i].materials)
			{
				if(m.name.Equals("shadow (Instance)"))
					continue;
				TextureMats.Add(m);
			}
		}
	}
	
	public virtual void Awake()
	{
        m_AIMovable=true;
		DamagedAction=new UnityAction<int, int>(Damaged);
		ConfusedAction=new UnityAction<bool>(Confused);
		DeadAction=new UnityAction(Dead);
		DestroyAction=new UnityAction(NormalDestroyCommand);
		InitRef();
	}
	
	void OnDestroy()
	{
	}
	#endregion
	
	/// <summary>
	/// 显示死亡血液特效
	/// </summary>
	public virtual void ShowDeadBloodEffect()
	{
		Transform bloodT=xmCacheManager.m_Instance.Get(CacheType.BloodEffect).transform;
		if(bloodT!=null)
		{
			bloodT.position=new Vector3(thisT.position.x,thisT.position.y+0.2f,thisT.position.z);
			bloodT.gameObject._SetActiveRecursively(true);
		}
	}
	
	
	/// <summary>
	/// 根据怪物类型，等级设置怪物数据
	/// </summary>
	/// <param name="type">怪物类型</param>
	/// <param name="level">对应等级</param>
	protected void SetMstData(EnemyType type,int level)
	{
		// Row looked up by the enemy type's name; columns map as 0 attack type, 1 damage, 2 attack
		// range, 3 check range, 4 attack interval, 5 health, 6 armor, 7 speed. A row shorter than
		// eight values or a non-numeric entry throws before m_mstInfor is replaced.
		string[] p=xmDataReader.GetDataByName(type.ToString(),xmGameSettings.MstDataFileName);
		m_mstInfor=new MstInfo(
		type.ToString(),
		int.Parse(p[0]),
        level,
		int.Parse(p[1]),
		float.Parse(p[4]),
        float.Parse(p[7]),
        int.Parse(p[5]),
        float.Parse(p[2]),
        float.Parse(p[3]),
        int.Parse(p[6]));
		
        // StartMove and ResetSpeed derive speeds from m_originalSpeed, so repeated SetSpeed calls
        // don't compound.
        m_originalHealth=m_mstInfor.Health;
		m_originalSpeed=m_mstInfor.Speed;
        m_checkRangeCollider.radius=m_mstInfor.CheckRange;
	}
	
	public void MoveToGround()
	{
		// Snaps to ground once within m_Height of it, else halves the distance to 0.1 below ground
		// each frame: ground 0, height 0.5, y 2 gives 0.95, then 0.425, then the snap to 0.
		if(thisT.position.y<=xmGameSettings.m_groundHeight+m_Height)
		{
            m_isOnGround=true;			
            thisT.position=new Vector3(thisT.position.x,xmGameSettings.m_groundHeight,thisT.position.z);
            return;
		}
        else
		{
			if(m_isOnGround)
			{
				m_isOnGround=false;
			}
            thisT.position=Vector3.Lerp(thisT.position,new Vector3(thisT.position.x,
            xmGameSettings.m_groundHeight-0.1f

            ,thisT.position.z),0.5f);
		}
	}
	
    /// <summary>
    /// 奖励
    /// </summary>
	protected void Reward()
	{
		if(xmGameSettings.m_GamePlayMode==GamePlayMode.Level)
			return;
		// Random.Range on ints excludes the upper bound, so mode is 1 or 2.
		int mode = UnityEngine.Random.Range(1,3);
		xmGameManager.Instance.RewardCommand(thisT.position,mode,new object[]{0,0});
	}
	
	public bool CheckIsFrozen()
	{
		return m_isFrozen;
	}

	private Coroutine SlowdownCor=null;
	/// <summary>
	/// message[0] is the duration in seconds, message[1] the fraction of speed removed; a running
	/// slowdown is stopped and the animator reset to 1 first, so a new one replaces it rather than
	/// stacking.
	/// </summary>
	public void EventToSlowdown(float[] message)
	{
		if(SlowdownCor!=null)
		{
			StopCoroutine(SlowdownCor);
			m_anim.speed=1;
		}
		SlowdownCor=StartCoroutine(Slowdown(message[0],message[1]));
	}
	
	IEnumerator Slowdown(float Timer,float slowPer)
	{
		m_isSlowdown=true;
		slowDownPer=slowPer;
		StartMove();
		// Animation and movement speed both scale by (1 - slowPer): with slowPer 0.4 and original
		// speed 3, StartMove sets 1.8, or 3.6 while a target is known.
		m_anim.speed=(1-slowPer)*m_anim.speed;
		
		
		foreach(Material mat in TextureMats)
		{
			mat.shader=Shader.Find("Mobile/Diffuse Detail");
			mat.SetColor("_Color",Color.cyan);
		}
		yield return new WaitForSeconds(Timer);
		foreach(Material mat in TextureMats)
		{
			mat.shader=Shader.Find("Mobile/Diffuse");
		}
		
		slowDownPer=0;
		m_anim.speed=1;
		m_isSlowdown=false;
		StartMove();
		SlowdownCor=null;
	}
	
    private Coroutine ConfuseCor=null;
	public virtual void Confused(bool Done)
	{
		if(Done)
		{
			m_inRangedTargets.Clear();
			CheckAim();
		}
	}
	
	public void EventToConfused(float Timer)
	{
		if(ConfuseCor!=null)
		{
			StopCoroutine(ConfuseCor);
		}
		ConfuseCor=StartCoroutine(Confusing(Timer));
	}

	IEnumerator Confusing(float Timer)
	{
		m_isConfused=true;
		
		// The manager gets this monster's own list object, so it sees later changes; the check
		// skips re-adding when an earlier Confusing was stopped before its Remove ran.
		if(!xmGameManager.Instance.AIatklist.ContainsKey(gameObject))
		{
			xmGameManager.Instance.AIatklist.Add(gameObject,m_inRangedTargets);
		}
		
		// Rescanned while confused, so the list now holds nearby Enemy-tagged objects instead of
		// players.
		m_inRangedTargets.Clear();
		CheckAim();
		yield return new WaitForSeconds(Timer);
		
		xmGameManager.Instance.AIatklist.Remove(gameObject);
		m_isConfused=false;
		xmGameManager.Instance.SetConfusedActionDone(true);
		ConfuseCor=null;
	}

	public void EventToFrozen()
	{
		m_isFrozen=true;
		Debug.Log("Frozen");
		beforeForezenIsAtking=m_isAttacking;
		// Saved before StopMove so EventToUnfreeze can restore it; the disabled animator holds the
		// pose and the kinematic rigidbody keeps physics from moving the monster.
		beforeFrozenSpeed=m_mstInfor.Speed;
		StopMove();
		StopAtk();
		m_anim.enabled=false;
		// Started by name so the string StopCoroutine can cancel a running freeze, restarting the
		// 3 s timer on a refreeze.
		StopCoroutine("BuffingFrozen");
		StartCoroutine("BuffingFrozen");
		rigidbody.isKinematic=true;
		
	}
	
	IEnumerator BuffingFrozen()
	{
		yield return new WaitForSeconds(3);
		EventToUnfreeze();
	}
	
	protected void EventToUnfreeze()
	{
		// StartMove does nothing while dying, but animator and rigidbody are still restored.
		StartMove(beforeFrozenSpeed);
		m_anim.enabled=true;
		m_isFrozen=false;
		rigidbody.isKinematic=false;
	}
	
	private void CheckAim()
	{
		// Fixed radius 10, independent of CheckRange; the own collider is skipped, non-trigger
		// Player colliders count unless confused, non-trigger Enemy ones only when confused, each
		// object once.
		Collider[] results=Physics.OverlapSphere(transform.position,10);
		foreach(Collider c in results)
		{
			if(c==GetComponent<Collider>())
				continue;
			if(c.tag.Equals("Player") && !c.isTrigger && !m_isConfused && !m_inRangedTargets.Contains(c.gameObject))
			{
				m_inRangedTargets.Add(c.gameObject);
			}
			if(c.tag.Equals("Enemy") && !c.isTrigger && m_isConfused && !m_inRangedTargets.Contains(c.gameObject))
			{
				m_inRangedTargets.Add(c.gameObject);
			}
		}
	}
	
	public virtual void OnTriggerEnter(Collider ote)
	{
		if(ote.tag.Equals("Player") && !ote.isTrigger && !m_isConfused && !m_inRangedTargets.Contains(ote.gameObject))
		{
			m_inRangedTargets.Add(ote.gameObject);
		}
		if(ote.tag.Equals("Enemy") && !ote.isTrigger && m_isConfused && !m_inRangedTargets.Contains(ote.gameObject))
		{
			m_inRangedTargets.Add(ote.gameObject);
		}
	}
	
	public void ResetTarget(GameObject target)
	{
		if(m_inRangedTargets.Count>0)
		{
			m_inRangedTargets.Clear();
		}
		m_inRangedTargets.Add(target);
	}
	
	public void ClearTarget(GameObject target)
	{
		if(m_inRangedTargets.Contains(target))
		{
			m_inRangedTargets.Remove(target);
		}
	}
	
	/// <summary>
	/// Only players are dropped on exit; enemy entries are not removed here.
	/// </summary>
	void OnTriggerExit(Collider ote)
	{
		if(ote.tag=="Player" && !ote.isTrigger && m_inRangedTargets.Contains(ote.gameObject))
		{
			m_inRangedTargets.Remove(ote.gameObject);
		}
	}
	
	/// <summary>
	/// Cleanup only: the base version starts no death animation; xmMstNormal's override adds
	/// DeadCoroutine and Reward.
	/// </summary>
	public virtual void Dead()
	{
		m_isDeading=true;
		m_checkRangeCollider.enabled=false;
		
		gameObject.layer=18;
		
		if(m_isConfused && xmGameManager.Instance.AIatklist.ContainsKey(gameObject))
		{
			xmGameManager.Instance.AIatklist.Remove(gameObject);
		}

		m_isConfused=false;
		m_isSlowdown=false;
		m_anim.speed=1f;
		StopMove();
		// Removes this monster from every list registered in AIatklist, so confused monsters stop
		// targeting it.
		foreach(List<GameObject> l in xmGameManager.Instance.AIatklist.Values)
		{
			if(l.Contains(gameObject))
			{
				l.Remove(gameObject);
			}
		}
		if(xmGameManager.Instance.m_currentMstList.Contains(this))
		{
			xmGameManager.Instance.m_currentMstList.Remove(this);
		}
        xmGameManager.Instance.IncreaseKilledNum();
		m_BaseCollider.enabled=false;
		m_IsDead=true;
		m_IsSpawned=false;
        // itemType is 1 to 4; the same value goes to the popup as a string and to AddScore.
        int itemType = UnityEngine.Random.Range(1,5);
        xmMenuInGame.instance.m_menuPanels[MENUTYPE.PopupGetItem1].SetAndShowPanel(itemType.ToString(), thisT.position);
        xmGameManager.Instance.AddScore(itemType);
	}
	
	
    /// <summary>
    /// Same cleanup as Dead except the confusion and slowdown reset, popup and score, and it starts
    /// DeadCoroutine itself.
    /// </summary>
    [RPC]
	protected void NetDeadCommand()
	{
		m_isDeading=true;
		m_checkRangeCollider.enabled=false;
		
		gameObject.layer=18;
		
		StopMove();
		foreach(List<GameObject> l in xmGameManager.Instance.AIatklist.Values)
		{
			if(l.Contains(gameObject))
			{
				l.Remove(gameObject);
			}
		}
		if(xmGameManager.Instance.m_currentMstList.Contains(this))
		{
			xmGameManager.Instance.m_currentMstList.Remove(this);
		}
        xmGameManager.Instance.IncreaseKilledNum();
		m_BaseCollider.enabled=false;
		m_IsDead=true;
		m_IsSpawned=false;
		StartCoroutine(DeadCoroutine());
	}
	
	/// <summary>
	/// Three seconds in all: blood effect after 1.2 s (0.4 of 3), then DestroyAction 1.8 s later,
	/// which Awake set to NormalDestroyCommand.
	/// </summary>
	protected virtual IEnumerator DeadCoroutine()
	{
		m_audioCtrl.PlaySound("dead");
		m_anim.SetInteger("State",5);
		float dDeadTime=3;
		yield return new WaitForSeconds(dDeadTime*0.4f);
		ShowDeadBloodEffect();
		yield return new WaitForSeconds(dDeadTime*0.6f);
		m_isDeading=false;
		DestroyAction();
	}
	
	private void NormalDestroyCommand()
	{
		gameObject._SetActiveRecursively(false);
	}

	public virtual void StartAtk()
	{
		if(!m_isAttacking)
		{
			m_isAttacking=true;
			// Back-dates the attack clock by 30% of the interval, so with interval 2 s
			// ImplementAttack first fires 1.4 s after StartAtk.
			currentTime=Time.time-m_mstInfor.AtkInterval*0.3f;
		}
	}
	
	void ResetSpeed()
	{
		m_mstInfor.SetSpeed(m_originalSpeed);
	}
	
	public virtual void Damaged(int num,int bulletType)
	{
		if(m_mstInfor.Health>0)
		{
			// Hit stun only when the speed equals m_originalSpeed, e.g. 3 drops to 0.3 for 0.3 s;
			// after StartMove with a target, during a nonzero slowdown or during a stun the speed
			// differs, so no stun is added.
			if(m_mstInfor.Speed==m_originalSpeed)
			{
				CancelInvoke("ResetSpeed");
				m_mstInfor.SetSpeed(m_originalSpeed*0.1f);
				Invoke("ResetSpeed",0.3f);
			}
			
			// Health may go below zero here without calling Dead; Update's DeadAction picks that
			// up on a later frame, and a further hit reaches Dead through the branch below.
			m_mstInfor.DecreaseHealth(num);
			m_audioCtrl.PlaySound("attacked");
			m_anim.Play("hitFront");
			if(!m_isAttacked)
			{
				CancelInvoke("ResetIsAttackedState");
				m_isAttacked=true;
				Invoke("ResetIsAttackedState",3);
			}
		}
		else 
		{
			// Health already at or under zero: the first such hit calls Dead; later ones call it
			// again only when not dying and still active.
			if(!m_IsDead)
			{
				m_mstInfor.DecreaseHealth(num);
				Dead();
			}
			else
			{			
				if(!m_isDeading && gameObject.activeSelf)
				{
					Dead();
				}
			}
		}
	}
	
	public void ResetIsAttackedState()
	{
		m_isAttacked=false;
	}
	
	public virtual void StopAtk()
	{
		if(m_isAttacking)
		{
			m_isAttacking=false;
		}
	}
	
	public virtual void StopMoveAnim()
	{
		m_anim.SetInteger("State",(int)MstAnimState.Idle);
		m_animState=MstAnimState.Idle;
	}
	public virtual void StartMoveAnim()
	{
		m_anim.SetInteger("State",(int)MstAnimState.Run);
		m_animState=MstAnimState.Run;
	}
	
	public virtual void StopMove()
	{
		if(m_IsMoving)
		{
			StopMoveAnim();
			m_IsMoving=false;
		}
		else
		{
		}
	}
	
	public virtual void EnableMoveAI()
	{
		
	}
	
	public virtual void StartMove()
	{
		if(m_isDeading)
			return;
		
		m_IsMoving=true;
		
		StartMoveAnim();
		if(!m_isSlowdown)
		{
			m_mstInfor.SetSpeed(m_inRangedTargets.Count>0?m_originalSpeed*2:m_originalSpeed);
		}
		else
		{
			m_mstInfor.SetSpeed(m_inRangedTargets.Count>0?m_originalSpeed*2*(1-slowDownPer):m_originalSpeed*(1-slowDownPer));
		}
	}
	
	/// <summary>
	/// Unlike the overload, applies the given speed as is and leaves m_IsMoving untouched.
	/// </summary>
	public virtual void StartMove(float speed)
	{
		if(m_isDeading)
			return;
		
		StartMoveAnim();
		m_mstInfor.SetSpeed(speed);
	}
	
	public virtual IEnumerator AttackCorouine()
	{
		yield return null;
	}
	
	public virtual void ImplementAttack()
	{
		if(Time.time > currentTime + m_mstInfor.AtkInterval)
		{
			StopCoroutine(AttackCorouine());
			StartCoroutine(AttackCorouine());
			currentTime=Time.time;
		}
	}
	
	public void Spawned()
	{
		m_IsSpawned=true;
	}
	
	#region AI
	void Update()
	{
		if(xmGameSettings.GameIsPause)
			return;
		
		
		if(m_IsDead)
		{
			return;
		}
		if(m_isFrozen)
		{
			return;
		}
		if(!m_IsSpawned)
		{
			return;
		}

		// Not landed: wait while JumpOut still bounces, then pull down with MoveToGround.
		if(!m_isOnGround)
		{
			if(DownTimes!=0)
			{
				return;
			}
			else
			{
				MoveToGround();
				return;
			}
		}
	
	    if(m_AIMovable)
	    {
		
		    if(m_mstInfor.Health<=0 && !m_IsDead)
		    {
			    DeadAction();
		    }
		    if(m_inRangedTargets.Count>0)
		    {
			    m_targetT=m_inRangedTargets[0].transform;
			
			
			    Vector3 toDir=m_targetT.position-thisT.position;
			    float dist=Vector3.Distance(thisT.position,m_targetT.position);
			
			    // Between AtkRange+0.4 and AtkRange+0.5 neither branch runs, so the current state
			    // holds: with AtkRange 2, attacking starts at 2.4 or nearer and moving beyond 2.5.
			    if(dist<=m_mstInfor.AtkRange+0.4f)
			    {
				
				    thisT.rotation=Quaternion.Slerp(thisT.rotation,Quaternion.LookRotation(m_targetT.position-thisT.position),0.1f);
				
				
				    StartAtk();
			    }
			    else if(dist>m_mstInfor.AtkRange+0.5f)
			    {
				    if(m_isAttacking)
				    {
					    StopAtk();
				    }
                    if(!m_IsMoving)
                    {
					    StartMove();
                    }
			    }
			    // An inactive first target is dropped after this frame's checks; the next entry is
			    // used from the following frame.
			    if(!m_inRangedTargets[0].gameObject.activeSelf)
			    {
				    m_inRangedTargets.RemoveAt(0);
			    }
			
			    if(m_isAttacking)
			    {
				    ImplementAttack();
			    }
		    }
	    }
	}
	#endregion

    #region network

    public void UpdateAnimNetwork()
    {
		if(m_isDeading)
			return;
		
		if(m_IsDead)
		{
			return;
		}

		// Reapplies only Idle or Run; any other recorded state leaves the animator untouched.
		switch(m_animState)
		{
			case MstAnimState.Idle:
				m_anim.SetInteger("State",(int)MstAnimState.Idle);
	 	 	break;
			case MstAnimState.Run:
				m_anim.SetInteger("State",(int)MstAnimState.Run);
	 	 	break;
		}
	}
	#endregion
}

public class MstInfo
{
	public string m_name;
	public EMstAttackType m_atkType;
	public int m_level;
	private int m_damage;
	private float m_atkInterval;
	private float m_speed;
	private int m_headth;
	private float m_atkRange;
    private float m_checkRange;
	public int m_armor;
	public MstInfo(string name,int atktype,int level,int damage,float interval,float speed,int health,float range,float checkRange,int armor)
	{
		m_name=name;
		m_atkType=(EMstAttackType)atktype;
		m_level=level;
		m_damage=damage;
		m_atkInterval=interval;
		m_speed=speed;
		m_headth=health;
		m_atkRange=range;
        m_checkRange=checkRange;
		m_armor=armor;
	}
	
	public int Damage
	{
		get{return m_damage;}
	}
	public float AtkInterval
	{
		get{return m_atkInterval;}
	}
	public float Speed
	{
		get{return m_speed;}
	}
	public int Health
	{
		get{return m_headth;}
	}
	public float AtkRange
	{
		get{return m_atkRange;}
	}
    public float CheckRange
    {
        get{return m_checkRange;}
    }
	
	public void SetHealth(int health)
	{
		m_headth=health;
	}
	/// <summary>
	/// No lower bound: health 5 hit for 8 becomes -3, which Damaged and Update treat as dead.
	/// </summary>
	public void DecreaseHealth(int num)
	{
		m_headth-=num;
	}
	public void SetSpeed(float speed)
	{
		m_speed=speed;
	}
	public void SetInterval(float interval)
	{
		m_atkInterval=interval;
	}
	public void SetMstInfo(string name,int atktype,int level,int damage,float interval,float speed,int health,float range,float checkRange,int armor)
	{
		m_name=name;
		m_atkType=(EMstAttackType)atktype;
		m_level=level;
		m_damage=damage;
		m_atkInterval=interval;
		m_speed=speed;
		m_headth=health;
		m_atkRange=range;
        m_checkRange=checkRange;
		m_armor=armor;
	}

}
