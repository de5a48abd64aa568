/*
 * Each frame sizes the GUI texture inset in tenths of the screen, with xp, yp, xs and ys as
 * multipliers.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class GUICorrection : MonoBehaviour
{
    public float xp;
    public float yp;
    public float xs;
    public float ys;

    float screenx;
    float screeny;

    public void Update()
    {
        // Integer division, so a 1024-pixel width gives 102.
        this.screenx = Screen.width / 10;
        this.screeny = Screen.height / 10;

        this.guiTexture.pixelInset = new Rect(this.screenx * this.xp, this.screeny * this.yp, this.screenx * this.xs, this.screeny * this.ys);
    }
}
