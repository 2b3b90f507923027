/// <summary>
/// 滑动条渐变
/// </summary>
public class SliderStepChange : StepChange
{
    public UISlider slider;

    /// <summary>
    /// This component must sit on the same object as a UISlider.
    /// </summary>
    void Awake()
    {
        slider = GetComponent<UISlider>();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        // Copies the rolled value onto the slider every frame.
        slider.value = currValue;
    }
}
