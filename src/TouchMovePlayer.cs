/*
 * Touch controls that split the screen in half. The first finger on the left half acts as a
 * virtual joystick, and the first on the right half turns the view. GetTouchInput runs first each
 * Update and records finger ids, the drag offset and the look delta. Movimiento and LookAround
 * then use those values only while their finger is held, and gravity and jumping use a separate
 * vertical velocity as in MovmentPlayer.
 */
using UnityEngine;

public class TouchMovePlayer : MonoBehaviour
{
    [SerializeField] private float _speed;
    [SerializeField] private float _gravity;
    [SerializeField] private CharacterController _character;

    Vector2 _moveInput;
    Vector2 _moveTouchStartPosition;
    private int _leftFingerId;

    private int _rightFingerId;
    private float _halfScreen;
    private Vector2 _lookInput;
    [SerializeField] private float _cameraSensibility;
    private float _cameraPitch;
    public Transform _playerCamera;

    private Vector3 _move = Vector3.zero;
    private Vector3 _movimientoPlayer = Vector3.zero;

    private bool _isGrounded;

    private void Start()
    {

        // -1 marks a slot with no finger assigned.
        _leftFingerId = -1;
        _rightFingerId = -1;
        // Cached once, so it does not follow later changes to screen width.
        _halfScreen = Screen.width / 2f;

    }

    private void Update()
    {

        GetTouchInput();

        if (_leftFingerId != -1) {

            Movimiento();

        } else if (!_character.isGrounded) {

            // Without a left finger the player still falls.
            _movimientoPlayer.y += _gravity * Time.deltaTime;
            _character.Move(_movimientoPlayer * Time.deltaTime);

        }

        if (_rightFingerId != -1) {

            LookAround();

        }

    }

    private void Movimiento() {

        _isGrounded = _character.isGrounded;

        if (_isGrounded && _movimientoPlayer.y < 0) {

            _movimientoPlayer.y = 0f;

        }

        // Normalizing keeps speed the same however far the finger is dragged. For example, an
        // offset of (30, 40) becomes (0.6, 0.8), and a zero offset gives no move.
        _move = transform.right * _moveInput.normalized.x + transform.forward * _moveInput.normalized.y;

        _character.Move(_move * _speed * Time.deltaTime);

        _movimientoPlayer.y += _gravity * Time.deltaTime;
        _character.Move(_movimientoPlayer * Time.deltaTime);

        if (Input.GetButton("Jump") && _isGrounded) {

            // The -3 makes this jump higher than in MovmentPlayer: gravity -9.8 gives the square
            // root of 29.4, about 5.42.
            _movimientoPlayer.y = Mathf.Sqrt(-3 * _gravity);

        }

    }

    private void GetTouchInput()
    {

        for (int i = 0; i < Input.touchCount; i++) {

            Touch t = Input.GetTouch(i);

            switch (t.phase) {

                case TouchPhase.Began:

                    // A touch exactly on the midline goes to neither slot.
                    if (t.position.x < _halfScreen && _leftFingerId == -1) {

                        _leftFingerId = t.fingerId;
                        _moveTouchStartPosition = t.position;
                        _moveInput = Vector2.zero;

                    } else if (t.position.x > _halfScreen && _rightFingerId == -1) {

                        _rightFingerId = t.fingerId;

                    }

                    break;

                case TouchPhase.Moved:

                    if (_leftFingerId == t.fingerId) {

                        // The offset is measured from where the finger first landed, not from the
                        // last frame, so holding still after a drag keeps the player moving.
                        _moveInput = t.position - _moveTouchStartPosition;

                    } else if (_rightFingerId == t.fingerId) {

                        _lookInput = t.deltaPosition * _cameraSensibility * Time.deltaTime;

                    }

                    break;

                case TouchPhase.Stationary:

                    if (_rightFingerId == t.fingerId) {

                        // A resting right finger stops turning. Without this the last delta would
                        // repeat every frame.
                        _lookInput = Vector2.zero;

                    }

                    break;

                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    // Ended and Canceled free a finger slot.
                    if (_leftFingerId == t.fingerId) {

                        _leftFingerId = -1;

                    } else if(_rightFingerId == t.fingerId) {

                        _rightFingerId = -1;

                    }

                    break;

            }

        }

    }

    private void LookAround() {

        // An upward drag lowers the pitch, which tilts the view up, as in MouseLookPlayer.
        _cameraPitch -= _lookInput.y;
        _cameraPitch = Mathf.Clamp(_cameraPitch, -90f, 90f);
        _playerCamera.localRotation = Quaternion.Euler(_cameraPitch, 0, 0);
        transform.Rotate(Vector3.up, _lookInput.x);


        }

    }
