/*
 * Plays a frame animation from a texture array at a rate that starts high and slows down. Each
 * call drains a countdown by deltaTime times the sum of _aniSpeed and _exSpeed. When the countdown
 * reaches zero, the call moves to the next texture, wraps back to the first one and resets the
 * countdown to 1.
 */
using UnityEngine;

public class System_Sprite : MonoBehaviour 
{

    public float _aniSpeed = 1.0f;
    public float _exSpeed = 4.0f;
    public bool _flagAni = false;

    private float _anicurrentTime;
    private int _anicursor;
    public Texture2D[] _texture = new Texture2D[4];

    public Texture2D Do_Animation()
    {
        _anicurrentTime -= Time.deltaTime * _aniSpeed;
        _anicurrentTime -= Time.deltaTime * _exSpeed;

        // _exSpeed loses 3 per second, so starting from 4 it reaches 0 after about 1.33 s. After
        // that only _aniSpeed drives the animation, and each frame shows for about one second at
        // speed 1.
        if (_exSpeed > 0)
        {
            _exSpeed -= Time.deltaTime*3;
        }
        else 
        { 
            _exSpeed = 0; 
        }

        if (_anicurrentTime <= 0)
        {
            _anicursor++;
            if (_anicursor >= _texture.Length)
            {
                _anicursor = 0;
            }
            _anicurrentTime = 1.0f;
            

        }
        return _texture[_anicursor];

    }
}
