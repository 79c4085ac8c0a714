/*
 * Holds the run's base speeds, the six animation clips, and one nested group each for rocket, jump
 * and glide, turns, corners, hourglass, shield and magnet. Each group is created inline with its
 * defaults, so none of them is null on a new instance.
 */
using UnityEngine;

/// <summary>
/// The runner's tuning and state, kept on GameManager. "Last" times and meters start at -50 and
/// durations at 0, so no effect is active when a run starts.
/// </summary>
[System.Serializable]
public class PlayerVarManager
{
	public float MoveSpeed = 13;	//the run clip's normal speed
	public float ScoreAddRate = 10;
	/// <summary>
	/// The sensitivity test expects a tilt of 0.4, times a sensitivity of 1.5, times this 5, to
	/// move the runner about 3 units in a second.
	/// </summary>
	public float HorizontalSpeed = 5;
	public float LastAttackTime = -50;
	public float AttackTimeOut = 0;

	/// <summary>
	/// SceneBuilder fills all six clips and adds these same objects to every character's Animation,
	/// under their own names.
	/// </summary>
	public AnimationClip RunAnimation;
	public AnimationClip JumpPoseAnimation;
	public AnimationClip GlideAnimation;
	public AnimationClip AttackAnimation;
	public AnimationClip StandDeadAnimation;
	public AnimationClip RunDeadAnimation;

	public AccelerVars AccelerVar = new AccelerVars();
	public JumpGlideVars JumpGlideVar = new JumpGlideVars();
	public TurnVars TurnVar = new TurnVars();
	public CornerVars CornerVariable = new CornerVars();
	public SlowVars SlowVar = new SlowVars();
	public ProtectVars ProtectVar = new ProtectVars();
	public MagnetVars MagnetVar = new MagnetVars();

	//rocket
	[System.Serializable]
	public class AccelerVars
	{
		public float LastAccelerMeters = -50;
		public float AccelerMeters = 0;
		public float CurrentAccelerRate = 1;
		public float AccelerRate = 2;
	}

	//jump and glide
	[System.Serializable]
	public class JumpGlideVars
	{
		public float JumpHeight = 2;
		public float Gravity = 20;
		public float VerticalSpeed = 0;
		public bool JumpingReachedApex = false;
		public float LastGlideTime = -50;
		public float GlideTimeout = 1;
		public float JumpAnimationSpeed = 1;
		public float LandAnimationSpeed = 1;
		public float GlideMaxAnimationSpeed = 1;
	}

	//junction turns
	[System.Serializable]
	public class TurnVars
	{
		public bool IsEnterReadyTurn = false;
		public bool IsEnterTurn = false;
		public PlayerTurnState CurrentTrunState = PlayerTurnState.None;
	}

	//corners
	[System.Serializable]
	public class CornerVars
	{
		public bool IsEnterCorner = false;
		public bool IsEndCorner = false;
		public int CornerIndex = 0;
		public Vector3 NewCornerMoveDirection = Vector3.zero;
		public float SmoothSpeed = 10;
	}

	//hourglass
	[System.Serializable]
	public class SlowVars
	{
		public float LastSlowTime = -50;
		public float SlowTimeOut = 0;
		public float SlowRate = 0.5f;
	}

	//shield
	[System.Serializable]
	public class ProtectVars
	{
		public float LastProtectMeters = -50;
		public float ProtectMeters = 0;
	}

	//magnet
	[System.Serializable]
	public class MagnetVars
	{
		public float LastMagnetTime = -50;
		public float MagnetTimeOut = 0;
	}
}
