/*
 * Base for enemy behaviours. It holds shared tuning fields, and in Start it caches the child
 * Animator, the NavMeshAgent and the object named Player for subclasses to use in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public abstract class Enemy : MonoBehaviour
{
    [SerializeField] protected float _salud;
    [SerializeField] protected Slider _healthBar;
    [SerializeField] protected float _damagePower;
    protected GameObject _player;
    protected Animator _animatorController;
    protected NavMeshAgent _navMeshAgent;
    protected bool _isAlive = true;

    public float Health { get; set; }

    protected abstract void Update();

    protected virtual void Start() {

        _animatorController = GetComponentInChildren<Animator>();
        _navMeshAgent = GetComponent<NavMeshAgent>();
        _player = GameObject.Find("Player");

    }

}
