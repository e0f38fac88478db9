/*
 * Moves a CharacterController from the Horizontal and Vertical axes relative to its facing.
 * Gravity and jumping act through a separate vertical velocity.
 */
using UnityEngine;

public class MovmentPlayer : MonoBehaviour
{
    [SerializeField] private CharacterController _character;
    [SerializeField] private float _speed;
    [SerializeField] private float _gravity;
    private float _moveX;
    private float _moveZ;
    private Vector3 _move = Vector3.zero;
    private Vector3 _movimientoPlayer = Vector3.zero;

    private bool _isGrounded;

    private void Start() {
        
    }

    private void Update() {

        Movimiento();
        
    }

    private void Movimiento() {

        _isGrounded = _character.isGrounded;

        // Downward speed is cleared on the ground so it does not build up while standing.
        if (_isGrounded && _movimientoPlayer.y < 0) {

            _movimientoPlayer.y = 0f;

        }

        _moveX = Input.GetAxis("Horizontal");
        _moveZ = Input.GetAxis("Vertical");

        _move = transform.right * _moveX + transform.forward * _moveZ;

        _character.Move(_move * _speed * Time.deltaTime);

        _movimientoPlayer.y += _gravity * Time.deltaTime;
        _character.Move(_movimientoPlayer * Time.deltaTime);

        if (Input.GetButton("Jump") && _isGrounded) {

            // Jump speed is the square root of -2 times gravity, so gravity -9.8 gives about 4.43.
            // Gravity must be negative for the root to be a number.
            _movimientoPlayer.y = Mathf.Sqrt(-2 * _gravity);

        }

    }

}
