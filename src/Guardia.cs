/*
 * Drives a guard that patrols waypoints with its NavMeshAgent and chases when the player is within
 * 20 units and in line of sight. Each Update turns the health bar to the player and then runs the
 * sensor. Patrol is skipped on frames where the sensor sees the player, and also while the
 * animator's base layer is in Rifle Idle. Sensor results set animator parameters, agent speed and
 * stopping distance, and a fixed local pose for the weapon object.
 */
using UnityEngine;
using UnityEngine.AI;

public class Guardia : Enemy, IDamageable
{
    [SerializeField] protected Transform[] _waypointsPatrullaje;
    [SerializeField] private float _speed;
    [SerializeField] private GameObject _arma;
    private int _indexDestino;

    [SerializeField] private LayerMask _capaPlayer;
    [SerializeField] private LayerMask _occlusionLayer;
    private bool _sensorPlayer;
    protected bool _playerDetectado;
    protected bool _atacando;

    protected override void Start() {

        base.Start();
        
    }

    protected override void Update() {

        _healthBar.transform.LookAt(_player.transform.position);

        if (MovmentSensorPlayer()) {

            return;

        }

        // Patrol resumes only after the animator leaves this state.
        if (_animatorController.GetCurrentAnimatorStateInfo(0).IsName("Rifle Idle")) {

            return;

        }

        PatrullajeNavMeshAgent();

    }

    private bool MovmentSensorPlayer() {

        // This only tests that some collider on the player layer overlaps a 20-unit sphere. The
        // line test below decides visibility.
        _sensorPlayer = Physics.CheckSphere(transform.position, 20f, _capaPlayer);

        if (_sensorPlayer) {

            // Any occluding collider between guard and player hides the player. The guard drops to
            // patrol speed, false is returned, and Update carries on to patrol.
            if (Physics.Linecast(transform.position, _player.transform.position, _occlusionLayer)) {

                Debug.Log("No veo al Player");
                _animatorController.SetBool("_playerDetected", false);
                _playerDetectado = false;
                _navMeshAgent.speed = 2f;

            } else {

                Debug.Log("Veo al Player");
                transform.LookAt(_player.transform.position);

                _navMeshAgent.stoppingDistance = 10f;
                _navMeshAgent.speed = 4f;
                _navMeshAgent.destination = _player.transform.position;

                // The trigger and flag are set only on the frame the player is first seen, not on
                // every frame of the chase.
                if (!_playerDetectado) {

                    _playerDetectado = true;
                    _animatorController.SetTrigger("_rifleRun");
                    _animatorController.SetBool("_playerDetected", true);

                }

                // When the agent has come to a full stop, such as inside the 10-unit stopping
                // distance, the weapon takes its firing pose and the attack flag is set.
                if (_navMeshAgent.velocity.magnitude == 0f) {

                    Debug.Log("Debo disparar.");

                    _arma.transform.localPosition = new Vector3(0.606f, 0.002f, -0.172f);
                    _arma.transform.localRotation = Quaternion.Euler(-13.303f, 126.847f, 63.634f);

                    _animatorController.SetBool("_attack", true);

                } else {

                    _arma.transform.localPosition = new Vector3(0.54f, 0.0489f, -0.2679f);
                    _arma.transform.localRotation = Quaternion.Euler(-7.435f, 140.571f, 75.361f);

                    _animatorController.SetBool("_attack", false);

                }

                return true;

            }

        } else {

            _animatorController.SetBool("_playerDetected", false);
            _playerDetectado = false;
            _navMeshAgent.speed = 2f;

            _arma.transform.localPosition = new Vector3(0.557f, -0.202f, -0.051f);
            _arma.transform.localRotation = Quaternion.Euler(19.098f, 100.709f, 82.709f);

        }

        return false;

    }

    private void PatrullajeNavMeshAgent() {

        // Zero lets the agent reach the waypoint itself after a chase has left it at 10.
        _navMeshAgent.stoppingDistance = 0;

        _navMeshAgent.destination = _waypointsPatrullaje[_indexDestino].position;

        // The destination is the current waypoint. On arrival the index advances and wraps, so
        // with 3 waypoints it goes 2 to 0.
        if (Vector3.Distance(transform.position, _navMeshAgent.destination) < 0.1f) {

            _animatorController.SetTrigger("idle");

            _indexDestino += 1;

            if (_indexDestino >= _waypointsPatrullaje.Length) {

                _indexDestino = 0;

            }

        }

    }

    private void Movment() {

        transform.Translate(Vector3.forward * _speed * Time.deltaTime);

        Quaternion _rotacion = Quaternion.LookRotation(_waypointsPatrullaje[_indexDestino].position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, _rotacion, Time.deltaTime * 4);

        if (Vector3.Distance(transform.position, _waypointsPatrullaje[_indexDestino].position) <= 0.1f) {

            _indexDestino += 1;

            if (_indexDestino >= _waypointsPatrullaje.Length) {

                _indexDestino = 0;

            }

            _animatorController.SetTrigger("idle");

            _animatorController.SetBool("isWalking", false);

        } else {

            _animatorController.SetBool("isWalking", true);

        }

    }

    public void Damage(float damage) {

    }

}
