// Stand-in for Unity's post-processing package (not served): the profile's effect switches that
// gg_s sets, and GraphicsUtils.Destroy for MaterialFactory. Nothing is rendered.
namespace UnityEngine.PostProcessing {

public class PostProcessingModel {
	public bool enabled;
}

public class PostProcessingProfile : Object {
	public PostProcessingModel vignette = new PostProcessingModel();
	public PostProcessingModel ambientOcclusion = new PostProcessingModel();
	public PostProcessingModel screenSpaceReflection = new PostProcessingModel();
	public PostProcessingModel motionBlur = new PostProcessingModel();
	public PostProcessingModel bloom = new PostProcessingModel();
}

public static class GraphicsUtils {
	public static void Destroy(Object obj){
		if (obj != null) Object.Destroy(obj);
	}
}
}
