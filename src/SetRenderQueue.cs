using UnityEngine;
using System.Collections;

// 파티클에 render queue 를 강제로 설정하는 방법은
//   1) GUIText RenderQueue 를 설정하여 파티클에 설정된 RenderQueue 가
//       결과적으로 GUIText RenderQueue 와 동일하게 설정되도록 하는 방법이 있굿.
// 여기서는 TouchParticle 에서 빌보드 처럼 보일 수 있도록 파티클에 FrontMost Queue(3000) 값을 넘어서는 3200 으로
//  RenderQueue 를 강제로 지정해 주었음.
public class SetRenderQueue : MonoBehaviour {

	private Material mMat;
	public int renderQueue = 3200;
	
	// Use this for initialization
	void Start () {
		Renderer r = GetComponent<Renderer>();
		// Falls back to the renderer reached through the ParticleSystem component.
		if(r == null)
		{
			ParticleSystem ps = GetComponent<ParticleSystem>();
			
			if(ps != null)
				r = ps.GetComponent<Renderer>();
		}
		
		if(r != null)
		{
			// Copies the material so the queue change does not reach other renderers that share
			// the original.
			mMat = new Material(r.sharedMaterial);

			mMat.renderQueue = renderQueue;
			
			r.material = mMat;
		}
	}
	
	void OnDestroy()
	{
		// The copied material belongs to this component and is destroyed with it.
		if(mMat != null)
			Destroy(mMat);
	}
}
