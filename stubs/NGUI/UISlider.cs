// Stand-in for NGUI UISlider (a progress bar that can be dragged; nothing is drawn).
public class UISlider : UIProgressBar
{
}
