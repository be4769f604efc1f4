// Stand-in for the FingerGestures plug-in: only the recognised gesture that it sends. Recognising drawn
// shapes is not rebuilt; the host names the template.
public class PointCloudGestureTemplate
{
	public string name;
}

public class PointCloudGesture
{
	public PointCloudGestureTemplate RecognizedTemplate;
}
