/*
 * Runs an endless-runner player every frame. Swipe gestures from the game manager's input set a
 * pending direction, and PlayerInput turns it into a jump, glide or turn request, while phone tilt
 * adds sideways drift. Update then resolves turns, corner steering and timed power-ups, moves the
 * CharacterController, applies gravity and settles the state once the player is grounded. Most
 * tunables and timers live on the shared GameManager.PlayerVarManager, which trigger scripts also
 * change through RoadEnter, CornerEnter, CornerEnd and the Hit and Eat methods. Rocket and shield
 * last a distance in meters, while slow-down, magnet, glide and attack last a time.
 */
using UnityEngine;
using System.Collections;

public class CharacterControl : MonoBehaviour 
{
	//枚举,角色状态
	enum CharacterState{
		Running = 1,
		Jumping = 2,
		Gliding = 3,
		Attack = 4,
	}
	//人物移动方向
	Vector3 m_MoveDirection = Vector3.zero;

	CharacterController m_Controller;

	/// <summary>
	/// Last swipe seen by the input delegates; PlayerInput handles it and resets it to NONE, so
	/// each swipe acts only once.
	/// </summary>
	FingerGestures.SwipeDirection m_CurrentSwipeDirection;

	CharacterState characterState = CharacterState.Running;

	//碰撞情况
	CollisionFlags m_CollisionFlags;
	
	//当前道路
	Road m_CurrentRoad;

	[HideInInspector]
	public int CurrentCoins = 0;	//当前金币
	[HideInInspector]
	public float CurrentScores = 0f;	//当前分数
	[HideInInspector]
	public float CurrentMeters = 0f;	//当前跑动距离
	[HideInInspector]
	public int CurrentAttacks = 0;	//打死僵尸个数

	//游戏管理器
	GameManager m_GameManager;
	//角色效果
	public PlayerEffect PlayerEffectVar;
	
	/// <summary>
	/// Cleared by HitHall or HitBarrier; once it is false, Update stops moving the player and the
	/// blink coroutines end their loops.
	/// </summary>
	bool m_IsAlive = true;
	
	/// <summary>
	/// Sideways drift from tilt, perpendicular to m_MoveDirection on the ground plane, with a
	/// length of at most 1.
	/// </summary>
	Vector3 m_HorizontalDirection = Vector3.zero;
	
	/// <summary>
	/// Scratch vector holding the segment or offset that a new heading is taken from.
	/// </summary>
	Vector3 m_TargetPos = Vector3.zero;

	//当前人物
	public CharacterTypes CharacterType;
	//跟随脚本
	SmoothFollow m_CameraFollow;

	//速度增长的次数,防止过快
	int m_CurrentMeterRate = 0;

	/// <summary>
	/// With both at -50 the continue time is not earlier than the pause time, so GetPauseTime
	/// returns 0 and GetTime equals Time.time.
	/// </summary>
	float m_LastPauseTime = -50;
	float m_LastContinueTime = -50;

	float m_OldMoveSpeed = 1;

	//坡度导致速度的增加因子
	public float HillSpeedRate = 1;
	/// <summary>
	/// While true, PlayerInput zeroes the tilt drift.
	/// </summary>
	[HideInInspector]
	public bool IsEnterTurnCorner = false;

	void Awake()
	{
		m_GameManager = Camera.mainCamera.GetComponent<GameManager>();
		
		// The delegates only record the direction; acting on it waits for PlayerInput in the next
		// Update.
		m_GameManager.MobileInput.FingerUp = delegate() {
			m_CurrentSwipeDirection = FingerGestures.SwipeDirection.UP;
		};
		
		m_GameManager.MobileInput.FingerDown = delegate() {
			m_CurrentSwipeDirection = FingerGestures.SwipeDirection.DOWN;
		};
		
		m_GameManager.MobileInput.FingerLeft = delegate() {
			m_CurrentSwipeDirection = FingerGestures.SwipeDirection.LEFT;
		};
		
		m_GameManager.MobileInput.FingerRight = delegate() {
			m_CurrentSwipeDirection = FingerGestures.SwipeDirection.RIGHT;
		};
	}
	
	// Use this for initialization
	void Start () 
	{
		//设置前进方向
		m_MoveDirection = transform.TransformDirection(Vector3.forward);
		m_Controller = GetComponent<CharacterController>();
		m_CameraFollow = Camera.mainCamera.GetComponent<SmoothFollow>();
		m_OldMoveSpeed = m_GameManager.PlayerVarManager.MoveSpeed;
	}

	// Update is called once per frame
	void Update () 
	{
		if (m_IsAlive)
		{
			// Score and meters grow with frame time, so both are independent of frame rate; meters
			// also drive the rocket and shield durations.
			CurrentScores += m_GameManager.PlayerVarManager.ScoreAddRate * Time.deltaTime;
			CurrentMeters += m_GameManager.PlayerVarManager.MoveSpeed * Time.deltaTime;

			m_GameManager.GUIManager.ShowGameScore((int)CurrentScores);

			//移动速度
			if (Time.frameCount % 10 == 0 && m_CurrentMeterRate != (int)(CurrentMeters / 2000)
			    && m_GameManager.PlayerVarManager.MoveSpeed < 25)
			{
				// Checked every tenth frame, this raises speed by 3 each time meters cross into a
				// new 2000 m band; for example, 4100 m is band 2. The cap test runs before the
				// add, so a speed of 24 becomes 27.
				m_CurrentMeterRate = (int)(CurrentMeters / 2000);
				m_GameManager.PlayerVarManager.MoveSpeed += 3;
			}

			//用户输入
			PlayerInput();

			// The animation is chosen from the state left by the input just handled, before
			// grounding can change that state below.
			CharacterAnimationControl();
			//转弯
			ApplyTurnAround();
			//拐角
			ApplyCorner();
			//加速
			ApplyAccelerSpeed();
			//慢速
			ApplySlowSpeed();
			//保护罩
			ApplyProtection();
			//磁铁
			ApplyMagnet();

			//根据当前方向设置人物朝向
			transform.rotation = Quaternion.LookRotation(m_MoveDirection);

			//计算人物运动速度向量
			Vector3 velocity = m_MoveDirection * m_GameManager.PlayerVarManager.MoveSpeed * 
				HillSpeedRate * m_GameManager.PlayerVarManager.AccelerVar.CurrentAccelerRate + 
				new Vector3  (0, m_GameManager.PlayerVarManager.JumpGlideVar.VerticalSpeed , 0)+
					m_HorizontalDirection * m_GameManager.PlayerVarManager.HorizontalSpeed;
			// Move takes a displacement, not a velocity. The sum of the forward term (speed times
			// the hill and rocket factors), the vertical term and the drift term is therefore
			// scaled by frame time here.
			velocity *= Time.deltaTime;

			//运动
			m_CollisionFlags = m_Controller.Move(velocity);
			
			//重力影响
			ApplyGravity();
			
			//强制Player停在地面上
			if (IsGrounded())
			{
				// Landing ends a jump; the apex flag and vertical speed are reset so the next jump
				// starts clean.
				if (characterState == CharacterState.Jumping)
				{
					m_GameManager.PlayerVarManager.JumpGlideVar.JumpingReachedApex = false;
					m_GameManager.PlayerVarManager.JumpGlideVar.VerticalSpeed = 0;
					characterState = CharacterState.Running;
					m_CameraFollow.isJump = false;
				}
				
				// An unexpired glide timer wins over the attack timer; otherwise Running is
				// restored and the glide smoke stops.
				if (GetTime() < m_GameManager.PlayerVarManager.JumpGlideVar.LastGlideTime + m_GameManager.PlayerVarManager.JumpGlideVar.GlideTimeout)
				{
					characterState = CharacterState.Gliding;
					if (!PlayerEffectVar.GlideSmook.particleEmitter.emit)
						PlayerEffectVar.GlideSmook.particleEmitter.emit = true;
				}
				else if (GetTime() < m_GameManager.PlayerVarManager.LastAttackTime + m_GameManager.PlayerVarManager.AttackTimeOut)
				{
					characterState = CharacterState.Attack;
				}
				else
				{
					characterState = CharacterState.Running;
					if (PlayerEffectVar.GlideSmook.particleEmitter.emit)
						PlayerEffectVar.GlideSmook.particleEmitter.emit = false;
				}

				if (characterState != CharacterState.Gliding)
				{
					PlayerEffectVar.GlideSmook.particleEmitter.emit = false;
				}
			}
		}
		else
		{
			//角色死亡后面处理
			if (Time.timeScale != 1)
			{
				// After death ApplySlowSpeed no longer runs, so a slow-down in progress would
				// leave time scaled. This branch restores the time scale once, hides the magnet
				// and resets the camera's rotation.
				Time.timeScale = 1;
				if (PlayerEffectVar.PropMagnet.active)
					PlayerEffectVar.PropMagnet.SetActiveRecursively(false);
				m_CameraFollow.rotateRight = 0;
			}
		}	
	}

	/// <summary>
	/// Handles at most one pending swipe per frame. Up jumps unless already jumping, down glides
	/// only from Running, and left or right queue a turn only inside a turn zone whose road allows
	/// that side.
	/// </summary>
	void PlayerInput()
	{
		//跳跃
		if (m_CurrentSwipeDirection == FingerGestures.SwipeDirection.UP)
		{
			m_CurrentSwipeDirection = FingerGestures.SwipeDirection.NONE;
			//如果不是处于跳跃状态
			if (characterState != CharacterState.Jumping)
			{
				//初始化人物跳跃参数
				m_GameManager.PlayerVarManager.JumpGlideVar.JumpingReachedApex = false;
				// Cancels any glide timer so the grounded check does not switch a landing jump
				// into Gliding.
				m_GameManager.PlayerVarManager.JumpGlideVar.LastGlideTime = -50;
				// A launch speed of sqrt(2·h·g) rises exactly to JumpHeight under Gravity; for
				// example, h 2 and g 20 give about 8.94.
				m_GameManager.PlayerVarManager.JumpGlideVar.VerticalSpeed 
					= Mathf.Sqrt( 2 * m_GameManager.PlayerVarManager.JumpGlideVar.JumpHeight * m_GameManager.PlayerVarManager.JumpGlideVar.Gravity);

				//设置成跳跃
				characterState = CharacterState.Jumping;
				//播放声音
				m_GameManager.GameAudioManager.PlayJumpSound();
				//设置镜头偏移
				m_CameraFollow.isJump = true;
				// Gives the camera the take-off height.
				m_CameraFollow.jumpBeforeY = transform.position.y;
			}
		
		}	//滑翔
		else if (m_CurrentSwipeDirection == FingerGestures.SwipeDirection.DOWN)
		{
			m_CurrentSwipeDirection = FingerGestures.SwipeDirection.NONE;
			//如果在跑动中
			if (characterState == CharacterState.Running)
			{
				//设置滑翔结束时间
				m_GameManager.PlayerVarManager.JumpGlideVar.LastGlideTime = Time.time;
				//设置角色状态
				characterState = CharacterState.Gliding;
				//滑翔声音
				m_GameManager.GameAudioManager.PlayGlideSound(m_GameManager.PlayerVarManager.JumpGlideVar.GlideTimeout);
			}
		}	//左旋转
		else if (m_CurrentSwipeDirection == FingerGestures.SwipeDirection.LEFT)
		{
			m_CurrentSwipeDirection = FingerGestures.SwipeDirection.NONE;
			//如果道路路口同时转向状态
			if (m_GameManager.PlayerVarManager.TurnVar.IsEnterReadyTurn && m_CurrentRoad != null)
			{
				if (m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Left
				    || m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Both)
				{
					// Only queues the turn; ApplyTurnAround applies it once IsEnterTurn is set.
					m_GameManager.PlayerVarManager.TurnVar.CurrentTrunState = PlayerTurnState.Left;
				}
			}
		}	//右旋转
		else if (m_CurrentSwipeDirection == FingerGestures.SwipeDirection.RIGHT)
		{
			m_CurrentSwipeDirection = FingerGestures.SwipeDirection.NONE;
			if (m_GameManager.PlayerVarManager.TurnVar.IsEnterReadyTurn && m_CurrentRoad != null)
			{
				if (m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Right
				    || m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Both)
				{
					m_GameManager.PlayerVarManager.TurnVar.CurrentTrunState = PlayerTurnState.Right;
				}
			}
		}
		
		//横向移动
		m_HorizontalDirection.x = - Input.acceleration.y * m_MoveDirection.z * GlobalVariables.SensitivityValue;
		// Drift is (-z, 0, x) of the move direction times tilt times sensitivity. For example,
		// running along +z with tilt 0.5 and sensitivity 1 gives x = -0.5 and z = 0.
		m_HorizontalDirection.z = Input.acceleration.y * m_MoveDirection.x * GlobalVariables.SensitivityValue;
		if (IsEnterTurnCorner)
		{
			m_HorizontalDirection = Vector3.zero;
		}
		// Caps drift at unit length so strong tilt cannot push sideways speed beyond
		// HorizontalSpeed.
		if (m_HorizontalDirection.magnitude > 1)
		{
			m_HorizontalDirection.Normalize();
		}
	}
	//拐角下的人物转向
	void ApplyCorner()
	{
		// At index 0 the heading snaps to the first segment of CornerRoadPoints. At later indices
		// it aims at the current point and moves on once within 3 units, or within 1 unit for the
		// second-to-last point.
		if (m_GameManager.PlayerVarManager.CornerVariable.IsEnterCorner)
		{
			m_CameraFollow.rotateRight = 1.5f;
			if (m_GameManager.PlayerVarManager.CornerVariable.CornerIndex == 0)
			{
				m_TargetPos = m_CurrentRoad.CornerRoadPoints[1].position - m_CurrentRoad.CornerRoadPoints[0].position;
				m_MoveDirection = m_TargetPos.normalized;	
				m_GameManager.PlayerVarManager.CornerVariable.CornerIndex ++;
			}
			else
			{
				Vector3 pos = m_CurrentRoad.CornerRoadPoints[m_GameManager.PlayerVarManager.CornerVariable.CornerIndex].position;
				// Flattening the target to the player's height keeps both the steering and the
				// distance test horizontal.
				pos.y = m_Controller.transform.position.y;
				m_TargetPos = pos - m_Controller.transform.position;
				int offset = 3;
				//量距离。如果离下个点比较近，就到下个点了。不再量，直接下一个
				if (m_GameManager.PlayerVarManager.CornerVariable.CornerIndex == m_CurrentRoad.CornerRoadPoints.Length - 2)
				{
					offset = 1;
				}
				if (m_TargetPos.magnitude > offset)
				{
					m_GameManager.PlayerVarManager.CornerVariable.NewCornerMoveDirection = m_TargetPos.normalized;
				}
				else
				{
					m_GameManager.PlayerVarManager.CornerVariable.CornerIndex ++ ;
				}
			}
		}
		// Set by CornerEnd; this branch clears the corner state and snaps the heading along the
		// last corner segment.
		if (m_GameManager.PlayerVarManager.CornerVariable.IsEndCorner)
		{
			m_CameraFollow.rotateRight = 0;
			m_GameManager.PlayerVarManager.CornerVariable.IsEnterCorner = false;
			m_GameManager.PlayerVarManager.CornerVariable.IsEndCorner = false;
			m_GameManager.PlayerVarManager.CornerVariable.CornerIndex = 0;
			m_GameManager.PlayerVarManager.CornerVariable.NewCornerMoveDirection = Vector3.zero;
			m_TargetPos = m_CurrentRoad.CornerRoadPoints[m_CurrentRoad.CornerRoadPoints.Length - 1].position-
						m_CurrentRoad.CornerRoadPoints[m_CurrentRoad.CornerRoadPoints.Length - 2 ].position;
			m_MoveDirection = m_TargetPos.normalized;
		}
		//平滑过度
		if (m_GameManager.PlayerVarManager.CornerVariable.NewCornerMoveDirection != Vector3.zero)
		{
			// Lerp eases the heading toward the target each frame at SmoothSpeed; the target is
			// dropped once the two are within 0.0001.
			m_MoveDirection = Vector3.Lerp(m_MoveDirection, m_GameManager.PlayerVarManager.CornerVariable.NewCornerMoveDirection,
			                               Time.deltaTime * m_GameManager.PlayerVarManager.CornerVariable.SmoothSpeed);
			if (Mathf.Abs(Vector3.Distance(m_MoveDirection , m_GameManager.PlayerVarManager.CornerVariable.NewCornerMoveDirection)) <= 0.0001)
			{
				m_GameManager.PlayerVarManager.CornerVariable.NewCornerMoveDirection = Vector3.zero;
			}
		}
	}
	//T字路口的人物转向
	void ApplyTurnAround()
	{
		//人物转向
		if (m_GameManager.PlayerVarManager.TurnVar.IsEnterTurn 
		    &&	m_GameManager.PlayerVarManager.TurnVar.CurrentTrunState != PlayerTurnState.None)
		{
			//设置方向
			m_GameManager.PlayerVarManager.TurnVar.CurrentTrunState = PlayerTurnState.None;
			// Clearing these flags makes the turn happen once per junction.
			m_GameManager.PlayerVarManager.TurnVar.IsEnterTurn = false;
			m_GameManager.PlayerVarManager.TurnVar.IsEnterReadyTurn = false;
			
			//设置新方向
			if (m_CurrentRoad != null && m_CurrentRoad.TurnRoadPoints.Length >=2 )
			{
				// The new heading runs from the first to the second TurnRoadPoints.
				m_TargetPos = m_CurrentRoad.TurnRoadPoints[1].position - m_CurrentRoad.TurnRoadPoints[0].position;
				m_MoveDirection = m_TargetPos.normalized;
			}
		}
	}
	//加速
	void ApplyAccelerSpeed()
	{
		//加速
		if (IsInMeters(m_GameManager.PlayerVarManager.AccelerVar.LastAccelerMeters, m_GameManager.PlayerVarManager.AccelerVar.AccelerMeters))
		{
			// While the rocket lasts, the speed multiplier applies and the player turns
			// automatically at a junction: left when only left is allowed, otherwise right.
			m_GameManager.PlayerVarManager.AccelerVar.CurrentAccelerRate = m_GameManager.PlayerVarManager.AccelerVar.AccelerRate;
			
			//转弯
			if (m_GameManager.PlayerVarManager.TurnVar.IsEnterTurn && m_CurrentRoad != null)
			{
				if (m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Left)
				{
					m_GameManager.PlayerVarManager.TurnVar.CurrentTrunState = PlayerTurnState.Left;
				}
				else if (m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Right
				         || m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Both)
				{
					m_GameManager.PlayerVarManager.TurnVar.CurrentTrunState = PlayerTurnState.Right;
				}
			}
			
			//火箭闪烁
			if (IsInMeters(m_GameManager.PlayerVarManager.AccelerVar.LastAccelerMeters, m_GameManager.PlayerVarManager.AccelerVar.AccelerMeters - 50.0f))
			{
				// The rocket effect is steady for all but the last 50 m, then blinks. For example,
				// a 300 m rocket taken at 1000 m is steady until 1250 m and blinks until 1300 m.
				if (!PlayerEffectVar.PropRocket.enabled)
				{
					PlayerEffectVar.PropRocket.enabled = true;
				}

				if (PlayerEffectVar.RocketBlinkState)
				{
					// The string form of StopCoroutine only stops coroutines started with the same
					// string, which is why StartCoroutine is given names here.
					StopCoroutine("BlinkRocketEffect");
					PlayerEffectVar.RocketBlinkState = false;
				}
			}
			else
			{
				if (!PlayerEffectVar.RocketBlinkState)
				{
					PlayerEffectVar.RocketBlinkState = true;
					StartCoroutine("BlinkRocketEffect");
				}
			}
		} 
		else
		{
			// Outside the rocket range the multiplier returns to 1, and clearing the flag ends any
			// blink loop.
			m_GameManager.PlayerVarManager.AccelerVar.CurrentAccelerRate = 1;

			PlayerEffectVar.RocketBlinkState = false;
			PlayerEffectVar.PropRocket.enabled = false;
		}
	}
	//火箭闪烁
	IEnumerator BlinkRocketEffect()
	{
		// The loop ends within 0.3 s after the flag clears or the player dies.
		while (PlayerEffectVar.RocketBlinkState && m_IsAlive)
		{
			yield return new WaitForSeconds(0.3f);
			PlayerEffectVar.PropRocket.enabled = ! PlayerEffectVar.PropRocket.enabled;
		}
	}
	//慢速
	void ApplySlowSpeed()
	{
		if (IsInTime(m_GameManager.PlayerVarManager.SlowVar.LastSlowTime,m_GameManager.PlayerVarManager.SlowVar.SlowTimeOut))
		{
			// IsInTime uses Time.time, which slows with timeScale, so a slow-down lasts longer in
			// real time. For example, a rate of 0.5 with a 5 s timeout gives about 10 real
			// seconds.
			Time.timeScale = m_GameManager.PlayerVarManager.SlowVar.SlowRate;
		}
		else
		{
			Time.timeScale = 1;
		}
	}
	//保护罩
	void ApplyProtection()
	{
		if (IsInMeters(m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters, m_GameManager.PlayerVarManager.ProtectVar.ProtectMeters))
		{
			// Same scheme as the rocket: the shield is steady, blinks for the last 50 m, and turns
			// the player automatically at junctions while it lasts.
			if (IsInMeters(m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters, m_GameManager.PlayerVarManager.ProtectVar.ProtectMeters - 50.0f))
			{
				if (!PlayerEffectVar.PropProtect.renderer.enabled)
				{
					PlayerEffectVar.PropProtect.renderer.enabled = true;
				}
				if (PlayerEffectVar.ProtectBlinkState)
				{
					StopCoroutine("BlinkProtectEffect");
					PlayerEffectVar.ProtectBlinkState = false;
				}
			}
			else
			{
				if (!PlayerEffectVar.ProtectBlinkState)
				{
					PlayerEffectVar.ProtectBlinkState = true;
					StartCoroutine("BlinkProtectEffect");
				}
			}

			//转弯
			if (m_GameManager.PlayerVarManager.TurnVar.IsEnterTurn && m_CurrentRoad != null)
			{
				if (m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Left)
				{
					m_GameManager.PlayerVarManager.TurnVar.CurrentTrunState = PlayerTurnState.Left;
				}
				else if (m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Right
				         || m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Both)
				{
					m_GameManager.PlayerVarManager.TurnVar.CurrentTrunState = PlayerTurnState.Right;
				}
			}
		}
		else
		{
			PlayerEffectVar.ProtectBlinkState = false;
			if (PlayerEffectVar.PropProtect.renderer.enabled)
			{
				PlayerEffectVar.PropProtect.renderer.enabled = false;
			}
		}
	}
	IEnumerator BlinkProtectEffect()
	{
		while (PlayerEffectVar.ProtectBlinkState && m_IsAlive)
		{
			yield return new WaitForSeconds(0.3f);
			PlayerEffectVar.PropProtect.renderer.enabled = ! PlayerEffectVar.PropProtect.renderer.enabled;
		}
	}
	//磁铁
	void ApplyMagnet()
	{
		if (IsInTime(m_GameManager.PlayerVarManager.MagnetVar.LastMagnetTime, m_GameManager.PlayerVarManager.MagnetVar.MagnetTimeOut))
		{
			
			// The magnet blinks during its last 3 seconds.
			if (IsInTime(m_GameManager.PlayerVarManager.MagnetVar.LastMagnetTime, m_GameManager.PlayerVarManager.MagnetVar.MagnetTimeOut - 3.0f))
			{
				if (!PlayerEffectVar.PropMagnet.active)
				{
					PlayerEffectVar.PropMagnet.SetActiveRecursively(true);
				}
				if (PlayerEffectVar.MagnetBlinkState)
				{
					StopCoroutine("BlinkMagnetEffect");
					PlayerEffectVar.MagnetBlinkState = false;
				}
			}
			else
			{
				if (! PlayerEffectVar.MagnetBlinkState)
				{
					PlayerEffectVar.MagnetBlinkState = true;
					StartCoroutine("BlinkMagnetEffect");
				}
			}
		}
		else
		{
			PlayerEffectVar.MagnetBlinkState = false;
			if (PlayerEffectVar.PropMagnet.active)
			{
				PlayerEffectVar.PropMagnet.SetActiveRecursively(false);
			}
		}
	}
	IEnumerator BlinkMagnetEffect()
	{
		// Starts true because the magnet is visible, so the first toggle hides it.
		bool visible = true;
		while (PlayerEffectVar.MagnetBlinkState && m_IsAlive)
		{
			yield return new WaitForSeconds(0.3f);
			visible = !visible;
			PlayerEffectVar.PropMagnet.SetActiveRecursively(visible);
		}
	}

	//重力影响
	void ApplyGravity()
	{
		// The apex is marked once upward speed is used up, which makes the jump animation play
		// backward.
		if (characterState == CharacterState.Jumping && ! m_GameManager.PlayerVarManager.JumpGlideVar.JumpingReachedApex
		    && m_GameManager.PlayerVarManager.JumpGlideVar.VerticalSpeed <= 0)
		{
			m_GameManager.PlayerVarManager.JumpGlideVar.JumpingReachedApex = true;
		}
		
		// Gravity applies only while this frame's Move reported no ground contact.
		if (!IsGrounded())
			m_GameManager.PlayerVarManager.JumpGlideVar.VerticalSpeed -= m_GameManager.PlayerVarManager.JumpGlideVar.Gravity * Time.deltaTime;
	}

	//碰撞
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// The road's IsEnter flag makes RoadEnter fire once per road, however many hits follow.
		RoadAttribute attribute = hit.gameObject.GetComponent<RoadAttribute>();
		if (attribute != null && !attribute.RoadMain.IsEnter)
		{
			attribute.RoadMain.IsEnter = true;
			RoadEnter(attribute.RoadMain);
		}
	}
	
	public void RoadEnter(Road road)
	{
		m_CurrentRoad = road;
		//设置前进方向
		if(road.StartRoadPoints.Length >= 2)
		{
			// The heading follows the first two StartRoadPoints; with fewer than two points the
			// direction is kept.
			m_MoveDirection = (m_CurrentRoad.StartRoadPoints[1].position - m_CurrentRoad.StartRoadPoints[0].position).normalized;
		}
	}

	//设置拐角处的参数
	public void CornerEnter()
	{
		// Index 0 makes ApplyCorner snap to the first corner segment on its next run.
		m_GameManager.PlayerVarManager.CornerVariable.IsEnterCorner = true;
		m_GameManager.PlayerVarManager.CornerVariable.IsEndCorner = false;
		m_GameManager.PlayerVarManager.CornerVariable.CornerIndex = 0;
	}
	//拐角结束
	public void CornerEnd()
	{
		m_GameManager.PlayerVarManager.CornerVariable.IsEnterCorner = false;
		// ApplyCorner consumes IsEndCorner and resets the rest of the corner state.
		m_GameManager.PlayerVarManager.CornerVariable.IsEndCorner = true;
		m_GameManager.PlayerVarManager.CornerVariable.CornerIndex = 0;
	}
	//撞到电线杆（大的）
	public void HitHall()
	{
		//没有吃加速就死
		if ( !IsInMeters(m_GameManager.PlayerVarManager.AccelerVar.LastAccelerMeters, m_GameManager.PlayerVarManager.AccelerVar.AccelerMeters) &&
		   !IsInMeters(m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters, m_GameManager.PlayerVarManager.ProtectVar.ProtectMeters))
		{
			// Death happens only when neither the rocket nor the shield range is active. After it,
			// the controller is destroyed, and the result screen waits for the run-death animation
			// length plus 0.3 s.
			m_IsAlive = false;
			Destroy(gameObject.GetComponent<CharacterController>());
			animation.Play(m_GameManager.PlayerVarManager.StandDeadAnimation.name);

			//播放死亡声音
			m_GameManager.GameAudioManager.PlayDeathSound(CharacterType);
			//游戏结束
			StartCoroutine(m_GameManager.GameResultAction((int)CurrentScores, (int)CurrentMeters, CurrentCoins, animation[m_GameManager.PlayerVarManager.RunDeadAnimation.name].length + 0.3f));
		}
	}

	//吃保护罩
	public void EatProtection()
	{
		m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters = CurrentMeters;
		m_GameManager.PlayerVarManager.ProtectVar.ProtectMeters = m_GameManager.GetPropTime(PropType.保护罩);
		m_GameManager.GameAudioManager.PlayHitPropSound();
	}

	//吃时间沙漏
	public void EatTimeFunnel()
	{
		m_GameManager.PlayerVarManager.SlowVar.LastSlowTime = Time.time;
		m_GameManager.PlayerVarManager.SlowVar.SlowTimeOut = m_GameManager.GetPropTime(PropType.沙漏);
		m_GameManager.GameAudioManager.PlayHitPropSound();
	}

	//吃磁铁
	public void EatMagnet()
	{
		m_GameManager.PlayerVarManager.MagnetVar.LastMagnetTime = Time.time;
		m_GameManager.PlayerVarManager.MagnetVar.MagnetTimeOut = m_GameManager.GetPropTime(PropType.吸铁石);
		m_GameManager.GameAudioManager.PlayHitPropSound();
	}

	//吃火箭
	public void EatRocket()
	{
		m_GameManager.PlayerVarManager.AccelerVar.LastAccelerMeters = CurrentMeters;
		m_GameManager.PlayerVarManager.AccelerVar.AccelerMeters = m_GameManager.GetPropTime(PropType.火箭);
		m_GameManager.GameAudioManager.PlayHitPropSound();
	}
	//碰撞敌人
	public void HitBarrier(int type)
	{
		//没有吃保护机就死
		if (!IsInMeters(m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters, m_GameManager.PlayerVarManager.ProtectVar.ProtectMeters) &&
		    !IsInMeters(m_GameManager.PlayerVarManager.AccelerVar.LastAccelerMeters, m_GameManager.PlayerVarManager.AccelerVar.AccelerMeters))
		{
			//角色死亡
			m_IsAlive = false;
			Destroy(gameObject.GetComponent<CharacterController>());
			// Type 0 plays the running death; any other type plays the standing death.
			if (type == 0)
			{
				animation.Play(m_GameManager.PlayerVarManager.RunDeadAnimation.name);
			}
			else
			{
				animation.Play(m_GameManager.PlayerVarManager.StandDeadAnimation.name);
			}
			
			//播放死亡音乐
			m_GameManager.GameAudioManager.PlayDeathSound(CharacterType);
			
			//游戏结束
			StartCoroutine(m_GameManager.GameResultAction((int)CurrentScores, (int)CurrentMeters, 
			                                              CurrentCoins, animation[m_GameManager.PlayerVarManager.RunDeadAnimation.name].length + 0.3f));
		}
	}
	//打死护士
	public void AttackNurse()
	{
		// The Attack state lasts for the attack animation's length, and cancelling the glide timer
		// lets the grounded check pick Attack.
		CurrentAttacks++;
		//显示打护士
		characterState = CharacterState.Attack;

		animation.Stop();
		animation.Play(m_GameManager.PlayerVarManager.AttackAnimation.name);

		m_GameManager.PlayerVarManager.JumpGlideVar.LastGlideTime = -50;	//不滑翔
		m_GameManager.PlayerVarManager.LastAttackTime = Time.time;
		m_GameManager.PlayerVarManager.AttackTimeOut = animation[m_GameManager.PlayerVarManager.AttackAnimation.name].length;
		m_GameManager.GameAudioManager.PlayAttackSound();
	}
	//吃金币
	public void EatCoin(int coinValue)
	{
		CurrentCoins += coinValue;
		m_GameManager.GameAudioManager.PlayHitGoldSound();

		m_GameManager.GUIManager.ShowGameGold(CurrentCoins);
		// The coin animation only plays when the coin emitter is not already emitting.
		if (!PlayerEffectVar.EatCoin.particleEmitter.emit)
		{
			PlayerEffectVar.EatCoin.animation.Play();
		}
	}

	//是否在地面上
	public bool IsGrounded()
	{
		// Reflects the most recent Move call, not a fresh ground test.
		return (m_CollisionFlags & CollisionFlags.CollidedBelow) != 0;
	}

	//人物动画播放控制
	void CharacterAnimationControl()
	{
		//跑的状态中,当低速时要异步到位
		if (characterState == CharacterState.Running)
		{
			// Run animation speed follows the actual controller speed; for example, 13 units/s
			// plays at normal speed and 6.5 at half speed.
			animation[m_GameManager.PlayerVarManager.RunAnimation.name].speed = m_Controller.velocity.magnitude / 13f;
			animation[m_GameManager.PlayerVarManager.RunAnimation.name].wrapMode = WrapMode.Loop;
			//播放跑动动画
			animation.CrossFade(m_GameManager.PlayerVarManager.RunAnimation.name);
		}	//跳的状态, 人物动作不循环
		else if (characterState == CharacterState.Jumping)
		{
			// Plays forward at JumpAnimationSpeed while rising, then backward at
			// LandAnimationSpeed after the apex; ClampForever holds the end pose.
			animation[m_GameManager.PlayerVarManager.JumpPoseAnimation.name].speed = m_GameManager.PlayerVarManager.JumpGlideVar.JumpingReachedApex ?
																				-m_GameManager.PlayerVarManager.JumpGlideVar.LandAnimationSpeed :
																				m_GameManager.PlayerVarManager.JumpGlideVar.JumpAnimationSpeed;
			animation[m_GameManager.PlayerVarManager.JumpPoseAnimation.name].wrapMode = WrapMode.ClampForever;
			animation.Play(m_GameManager.PlayerVarManager.JumpPoseAnimation.name);
		}	//滑翔状态
		else if (characterState == CharacterState.Gliding)
		{
			//滑翔状态,人物动作不循环
			animation[m_GameManager.PlayerVarManager.GlideAnimation.name].speed = m_GameManager.PlayerVarManager.JumpGlideVar.GlideMaxAnimationSpeed;
			animation[m_GameManager.PlayerVarManager.GlideAnimation.name].wrapMode = WrapMode.ClampForever;
			animation.CrossFade(m_GameManager.PlayerVarManager.GlideAnimation.name);
		}
	}

	//function return's real game time in seconds
    float GetTime()
    {
        // Time.time in UNITY returns game time in seconds passed since game start, scaled by Time.timeScale
        // Time.realtimeSinceStartup is the Real time in seconds since the game started, so, this is the real, non-scaled, time in seconds
        return Time.time - GetPauseTime(); //return game time (returns Time.time - total time the game was paused), for example, if the game is paused for 5 seconds, (the game time in seconds - 5) is returned
    }

	// GetPauseTime returns total time the game was paused in seconds
	float GetPauseTime()
    {
		// t is time when game execution was paused
		float t = 0.0f;
 
		// if we previously called Continue()
		if (m_LastContinueTime >= m_LastPauseTime)
		{
			// A continue time not earlier than the pause time means the game is running, so the
			// pause span ends at the continue time; otherwise it runs up to now.
			t = m_LastContinueTime;
		}
		else
		{
			t = Time.time;
		}
 
		// return the amount of time the game was paused
		return t - m_LastPauseTime;         
     }
     
	bool IsInTime(float lastTime, float timeOut)
	{
		// Inclusive test; for example, a start of 10 with a timeout of 5 stays active through game
		// time 15.
		if (lastTime + timeOut >= GetTime())
			return true;
		return false;
	}

	bool IsInMeters(float lastMeters, float metersOut)
	{
		// Same test against meters; for example, 1000 plus 300 stays active through 1300 m.
		if (lastMeters + metersOut >= CurrentMeters)
			return true;
		return false;
	}
	//是否在磁铁的状态
	public bool IsInMagnetTime()
	{
		// Polled by coins to decide whether to pull toward the player.
		return IsInTime(m_GameManager.PlayerVarManager.MagnetVar.LastMagnetTime, m_GameManager.PlayerVarManager.MagnetVar.MagnetTimeOut);
	}

	//是否是滑翔状态
	public bool IsGlide()
	{
		// Used by barriers: a type-1 barrier is ignored while this is true.
		return IsInTime(m_GameManager.PlayerVarManager.JumpGlideVar.LastGlideTime, m_GameManager.PlayerVarManager.JumpGlideVar.GlideTimeout);
	}
	//获取角色状态
	public bool IsAlive()
	{
		return m_IsAlive;
	}
}
