/*
 * Turns the object red while something touches it, then fades it back over about a second after
 * contact ends.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Boo.Lang;

[Serializable]
public class colorc: UnityEngine.MonoBehaviour {
    public colorc() {
    }
    public void OnCollisionStay(UnityEngine.Collision other) {
        this.renderer.material.color = new UnityEngine.Color(1, 0, 0, 1);
    }
    public IEnumerator OnCollisionExit(UnityEngine.Collision other) {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        // Twenty steps of 0.05 add 1.0 to green and blue, so red (1, 0, 0) ends at white.
        for (int i = 0; i < 20; ++i) {
            this.renderer.material.color += new UnityEngine.Color(0, 0.05f, 0.05f, 0);
            yield return new UnityEngine.WaitForSeconds(0.05f);
        }
    }
}
