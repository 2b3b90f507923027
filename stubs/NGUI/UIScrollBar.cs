// Stand-in for NGUI UIScrollBar (a slider that a scroll view moves; nothing is drawn).
public class UIScrollBar : UISlider
{
}
