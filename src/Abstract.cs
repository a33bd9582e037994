/*
 * Declares the callback that passes a touched coin's GameObject to its listeners.
 */
using UnityEngine;

public delegate void onTouchCoin(GameObject coin);
