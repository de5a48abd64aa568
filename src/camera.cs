/*
 * Follows the target at the offset it had when the scene woke, until Stop freezes the camera in
 * place.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class camera : MonoBehaviour 
{
    public GameObject tar;
    private Vector3 pos;
    private bool can;

    public camera()
    {
        this.can = true;
    }

    public void Awake()
    {
        this.can = true;

        this.pos = this.transform.position;

        // A camera at (0, 5, -10) with its target at the origin keeps the offset (0, 5, -10).
        this.pos -= this.tar.transform.position;
    }

    public void Update()
    {
        if (this.can)
        {
            this.transform.position = this.tar.transform.position + this.pos;
        }
    }

    public void Stop()
    {
        this.can = false;
    }
}
