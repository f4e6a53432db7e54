/*
 * Scrolls a texture on one of the renderer's materials by moving its UV offset every frame.
 */
using UnityEngine;

public class ScrollBehaviour : MonoBehaviour
{
	public Vector2 uvAnimationRate = new Vector2(1f, 0f);

	public string textureName = "_MainTex";

	public int materialIndex;

	private Vector2 uvOffset = Vector2.zero;

	private void LateUpdate()
	{
		// The offset advances even while the renderer is hidden, so rate (1, 0) over 2 seconds
		// gives (2, 0).
		uvOffset += uvAnimationRate * Time.deltaTime;
		if (GetComponent<Renderer>().enabled)
		{
			GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
		}
	}
}
