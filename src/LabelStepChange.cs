/// <summary>
/// 文字数字滚动：textForm中的<>换成当前值
/// </summary>
public class LabelStepChange : StepChange
{
    public UILabel label;
    public string textForm = "<>";

    void Awake()
    {
        // Replaces any label assigned beforehand with the UILabel on this object.
        label = GetComponent<UILabel>();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        // The int cast truncates; for example, textForm "+<>" with a value of 12.7 shows "+12".
        label.text = textForm.Replace("<>", ((int)currValue).ToString());
    }
}
