/*
 * Zombie enemy that chases the player with its NavMeshAgent and attacks through trigger events.
 * Entering the trigger starts an attack, and staying repeats it every 2.38 s. Each attack's
 * coroutine applies damage 1.9 s later, but only if the zombie is still alive and within 2.1
 * units. Damage lowers Health, and at 0 it removes the agent and collider and destroys the object
 * 5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class Zombie : Enemy, IDamageable
{

    private float _timeStartAttack;

    protected override void Start() {

        base.Start();

        Health = _salud;
        _healthBar.maxValue = Health;
        _healthBar.value = Health;

    }

    protected override void Update() {

        // This runs even after death, so the bar keeps facing the player until the object is
        // destroyed.
        _healthBar.transform.LookAt(_player.transform);

        if (_isAlive) {

            Movimiento();

        }

    }

    private void Movimiento() {

        _navMeshAgent.destination = _player.transform.position;

        if (_navMeshAgent.velocity.magnitude > 0.1f) {

            _animatorController.SetBool("isRunning", true);

        } else {

            _animatorController.SetBool("isRunning", false);

        }

    }

    public void Damage(float powerDamage) {

        // Reaching 0 or below kills. With 30 health a 30-point hit kills, while a 29-point hit
        // leaves 1.
        if (Health - powerDamage <= 0) {

            Health = 0f;
            _healthBar.value = 0f;
            _salud = 0f;
            _isAlive = false;
            _animatorController.SetTrigger("isDead");
            // Update already skips movement through _isAlive. Removing these components also keeps
            // the body from moving or being hit through this collider while the death animation
            // plays.
            Destroy(GetComponent<NavMeshAgent>());
            Destroy(GetComponent<CapsuleCollider>());
            StartCoroutine(DestroyEnemyRoutine());

        } else {

            Health -= powerDamage;
            _healthBar.value = Health;

        }

    }

    //public ---> Es publico, cualquier llamado desde fuera de la clase va a encontrar los metodos.
    // "OnTriggerEnter" ---> Importa llamado especial en la cual se va a detectar un trigger o colision.
    public void OnTriggerEnter(Collider other) {

        if (other.gameObject == _player) {

            _timeStartAttack = Time.time;

            Debug.Log("Te estoy atacando Player.");

            _animatorController.SetTrigger("attack");

            StartCoroutine(AttackRoutine(_player.GetComponent<Player>()));

        }

    }

    public void OnTriggerStay(Collider other) {

        // The 2.38 s gap counts from the last attack, including one started in OnTriggerEnter.
        if (other.gameObject.tag == "Player" && Time.time - _timeStartAttack >= 2.38f) {

            Debug.Log("Puedo atacar, pasaron 2.38 segundos");

            _timeStartAttack = Time.time;

            Debug.Log("Te estoy atacando Player.");

            _animatorController.SetTrigger("attack");

            StartCoroutine(AttackRoutine(_player.GetComponent<Player>()));

        }

    }

    public void OnTriggerExit(Collider other) {

        if (other.gameObject == _player) {

            Debug.Log("No puedo atacar al Player.");

        }

    }

    IEnumerator DestroyEnemyRoutine() {

        yield return new WaitForSeconds(5f);
        Destroy(gameObject);

    }

    IEnumerator AttackRoutine(IDamageable hit) {

        yield return new WaitForSeconds(1.9f);
        if (Vector3.Distance(transform.position, _player.transform.position) <= 2.1f && _isAlive) {

            hit.Damage(_damagePower);

        }

    }

}
