using UnityEngine;
using CharacterAIBehaviour.Neutral;
using CharacterAIBehaviour.OnFixedUpdate;

/// <summary>
/// A character driven by AI states: each FixedUpdate runs the current state, then moves, facing its
/// way, toward FollowPoint at CurrentSpeed (units a second).
/// </summary>
public class AICharacter : MonoBehaviour
{
    public float walkSpeed = 1;
    public float runSpeed = 3;
    public float CurrentSpeed;
    public Vector3 FollowPoint;
    public Transform AttackTarget;

    public NeutralAIBehaviour CurrentState;
    public NeutralAIBehaviour PreviousState;

    private const float _arriveDistance = 1;

    public bool HasArrived { get { return Flat(FollowPoint - transform.position).magnitude < _arriveDistance; } }

    void Awake()
    {
        FollowPoint = transform.position;
        CurrentState = new WalkAIBehaviour(this);
    }

    public void ChangeState(NeutralAIBehaviour state)
    {
        PreviousState = CurrentState;
        CurrentState = state;
    }

    /// <summary>Enters the attack state; while attacking it only retargets.</summary>
    public void Attack(Transform target)
    {
        AttackTarget = target;
        if (!(CurrentState is AttackStateAIBehaviour)) ChangeState(new AttackStateAIBehaviour(this));
    }

    public void Follow(Vector3 point)
    {
        FollowPoint = point;
        CurrentSpeed = walkSpeed;
    }

    void FixedUpdate()
    {
        CurrentState.OnFixedUpdate();
        Vector3 way = Flat(FollowPoint - transform.position);
        if (way.magnitude < 0.01f) return;
        transform.forward = way;
        if (!HasArrived) transform.position += way.normalized * Mathf.Min(CurrentSpeed * Time.fixedDeltaTime, way.magnitude - _arriveDistance);
    }

    private static Vector3 Flat(Vector3 v)
    {
        return new Vector3(v.x, 0, v.z);
    }
}
