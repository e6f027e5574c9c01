/*
 * Puts this object's MeshRenderer and, if present, its particle system's renderer on the sorting
 * layer chosen by renderLayer with orderInLayer as the order, once at Start.
 */
using UnityEngine;

public class S_MeshRenderSet : MonoBehaviour {
	public e_spriteRenderLayer renderLayer;
	public int orderInLayer;
	
	MeshRenderer m_mRender;

	// Use this for initialization
	void Start () {
		m_mRender = gameObject.GetComponent<MeshRenderer>();
		
		if (m_mRender != null) {
			// FOREGROUND and BACKGROUND map to the layer names ForeGround and BackGround, which
			// must match sorting layers defined in the project; any other value uses Default.
			switch (renderLayer) {
			case e_spriteRenderLayer.FOREGROUND:
				m_mRender.sortingLayerName = "ForeGround";
				break;
			case e_spriteRenderLayer.BACKGROUND:
				m_mRender.sortingLayerName = "BackGround";
				break;
			default:
				m_mRender.sortingLayerName = "Default";
				break;
			}
			
			m_mRender.sortingOrder = orderInLayer;
		}
		
		if (particleSystem != null) {
			switch (renderLayer) {
			case e_spriteRenderLayer.FOREGROUND:
				particleSystem.renderer.sortingLayerName = "ForeGround";
				break;
			case e_spriteRenderLayer.BACKGROUND:
				particleSystem.renderer.sortingLayerName = "BackGround";
				break;
			default:
				particleSystem.renderer.sortingLayerName = "Default";
				break;
			}
			
			particleSystem.renderer.sortingOrder = orderInLayer;
		}
	}
}
