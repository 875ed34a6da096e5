/*
 * At start, optionally swaps the shader on this object's renderer material, then sets that
 * material's color.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Change_text_shader_color : MonoBehaviour {
	public Shader new_shader;
	public bool povolit_zmenu_shadera;
	public Color new_color;

	public virtual void Start(
	) {
		if (new_shader != null && // new NEMUŽE bÝT blbý!
				povolit_zmenu_shadera) {
			this.gameObject.GetComponent<Renderer>().material.shader = new_shader;
		}
		// This runs whether or not the shader was swapped, so new_color goes to the main color of
		// whichever shader the material ends up with.
		this.gameObject.GetComponent<Renderer>().material.color = new_color;
	}

	public virtual void Update(
	) {
	}

	public virtual void Main(
	) {
	}
}
