/*
 * Builds a draggable popup form that lists the public properties of one property's type and lets a
 * user edit simple values on the object passed to DoShow. DoShow stores the PropertyInfo and the
 * target object, then toggles visibility. ToShow rebuilds the rows through UpdateData whenever the
 * panel is showing. Each row holds a name label, an edit button and an input cloned from a shared
 * template. The button, the input and the PropertyInfo sit at the same index in three parallel
 * lists, which OnSubmit uses to find what to write back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class PacketDefineProperty : PopContainer {
    public PacketSenderView view;
	private List<string> _properties;
    private UIInput _textInput;
	private List<UILabel> labList = new List<UILabel>();
	private GameObject _formGo;
	private List<PropertyInfo> propertyList;
    private List<GameObject> labelGoList;
    private List<GameObject> inputGoList;
	private UILabel pbNameLabel;
    /// <summary>
    /// Builds the fixed chrome: a 1136x640 translucent backdrop, a collider of the same size so the
    /// whole panel can be dragged, and a red close label at the top right.
    /// </summary>
    public override void Start() {
        base.Start();
        UITexture texture = GameUITools.CreatRect(1136, 640, new Color32(30, 30, 30, 200));
        AddChild(texture.gameObject); //添加到父一级
        UIDragObject dragObject = gameObject.AddComponent<UIDragObject>();
        dragObject.target = transform; //拖拽的对象
        gameObject.AddComponent<BoxCollider>().size = new Vector2(texture.width, texture.height);
        UILabel closeLabel = CreateLabel("[u]关闭[/u]", 30, Color.red);
        closeLabel.transform.localPosition = new Vector3(500, 296, 0);
        closeLabel.gameObject.AddComponent<BoxCollider>().size = new Vector3(closeLabel.width, closeLabel.height, 0);//添加碰撞器
        UIEventListener.Get(closeLabel.gameObject).onClick = OnClose;
        
        // pb 名字
        pbNameLabel = CreateLabel(string.Empty, 30, Color.white);
        pbNameLabel.transform.localPosition = new Vector3(250, 296, 0);
        // property stays null until DoShow runs, so rows are built here only when DoShow was
        // called before Start.
        if(property != null){
            UpdateData();
        }
    }

    /// <summary>
    /// ResizeFreely makes width and height follow the text, and callers size each label's
    /// BoxCollider from those values.
    /// </summary>
    private UILabel CreateLabel(string showStr, int fontSize,Color color){
        UILabel lb = GameUITools.CreatLab();
        AddChild(lb.gameObject); //添加到父一级
        lb.text = showStr;
        lb.fontSize = fontSize; //设置字号
        lb.color = color;
        lb.overflowMethod = UILabel.Overflow.ResizeFreely; //UILabel自适应
        AddChild(lb.gameObject); //添加到父一级
        return lb;
    }
    
    /// <summary>
    /// Created on first use and parented to this panel, so every row can be removed with one
    /// ClearChild call while the backdrop and the close label stay.
    /// </summary>
    private GameObject formGo{
        get{
            if(_formGo == null){
                _formGo = new GameObject();
                _formGo.transform.parent = gameObject.transform;
            }
            return _formGo;
        }
    }

    /// <summary>
    /// Rows are spaced 60 units apart from y=245, so the third row (count 2) sits at y=125. In each
    /// row the name is at x=-395, the input at x=-145 and the edit button at x=5.
    /// </summary>
    public void UpdateData(){
        GameUITools.ClearChild(formGo);
        int xPosition = -395;
        int yPosition = 245;
        int count = 0;
        Type type = property.PropertyType;
		propertyList = new List<PropertyInfo>();
        labelGoList = new List<GameObject>();
        inputGoList = new List<GameObject>();
        PropertyInfo[] properties = GetProperties(type);
		if(pbNameLabel){
			pbNameLabel.text = type.Name;
		}
        // A type with no public properties gets a single red notice at x=-245 instead of rows.
        if(properties.Length == 0){
            UILabel lb = CreateLabel(type.Name + ", 该消息没有参数" , 30, Color.red);
            lb.transform.localPosition = new Vector3(xPosition + 150, yPosition - count * 60, 0);
		    lb.gameObject.AddComponent<BoxCollider>().size = new Vector3(lb.width, lb.height, 0);//添加碰撞器
            lb.gameObject.transform.parent = formGo.transform;
        }else {
		    foreach (PropertyInfo info in properties) {
			    propertyList.Add(info);
                // 为后期自动布局做准备(云游戏)
                GameObject go = new GameObject();
                go.name = "row_" + (count + 1);
                go.transform.parent = formGo.transform;
     		    string showStr = info.Name + "(" + info.PropertyType.Name + ")";
                UILabel lb = CreateLabel(showStr, 30, Color.white);
                lb.transform.localPosition = new Vector3(xPosition, yPosition - count * 60, 0);
                lb.gameObject.AddComponent<BoxCollider>().size = new Vector3(lb.width, lb.height, 0);//添加碰撞器
                lb.gameObject.transform.parent = go.transform;
                UILabel lb1 = CreateLabel("[u]修改[/u]" , 30, Color.white);
                lb1.transform.localPosition = new Vector3(xPosition + 400, yPosition - count * 60, 0);
                lb1.gameObject.AddComponent<BoxCollider>().size = new Vector3(lb1.width, lb1.height, 0);//添加碰撞器
                // Every edit button shares OnSubmit, which tells rows apart by the clicked
                // GameObject.
                UIEventListener.Get(lb1.gameObject).onClick = OnSubmit;
                lb1.gameObject.transform.parent = go.transform;
                labelGoList.Add(lb1.gameObject);
                // Each input is a copy of the template returned by textInput, created under the
                // row object.
                UIInput input = GameUITools.AddNewChild<UIInput>(go, textInput.gameObject);
                UIWidget inputWidget = input.gameObject.GetComponent<UIWidget>();
                var label = input.label;
                var labelWidget = label.gameObject.GetComponent<UIWidget>();
                // Adding string.Empty turns a null property value into an empty string rather than
                // throwing.
                var objValue = info.GetValue(instance, null);
                input.value = objValue + string.Empty; 
                AddChild(input.gameObject); //添加到父一级
                input.transform.localPosition = new Vector3(xPosition + 250, yPosition - count * 60, 0);
                input.gameObject.transform.parent = go.transform;
                inputGoList.Add(input.gameObject);
                count ++;
            }
        }
        
    }

    /// <summary>
    /// All three lists are filled in the same loop pass, so the button's index in labelGoList also
    /// selects its input and its PropertyInfo. A click from an object that is not in the list shows
    /// a failure message with index -1.
    /// </summary>
    private void OnSubmit(GameObject go) {
        int index = labelGoList.IndexOf(go);
        if(index < 0){
            GameUITools.ShowMsg("修改失败, index=" + index);
            return;
        }
        GameObject goData = inputGoList[index];
        UIInput input = goData.GetComponent<UIInput>();
        PropertyInfo info = propertyList[index];
        string valueStr = input.value;
        SetPropertyValue(info, instance, input.value);
    }

    /// <summary>
    /// A non-simple property type only shows a message. The input text is trimmed before it is
    /// parsed. A parse exception skips both SetValue and the success message.
    /// </summary>
    private void SetPropertyValue(PropertyInfo info, object instance, string valueStr) {
        Type type = info.PropertyType;
        if(!IsBaseType(type)){
            GameUITools.ShowMsg("只能修改int,string,float,long类型数据");
            return;
        }
        object objValue = ConvertValue(type, valueStr.Trim());
        info.SetValue(instance, objValue, null);
        GameUITools.ShowMsg("修改成功");
    }
    /// <summary>
    /// For example, an int property with input " 42 " arrives here as "42" and is returned as a
    /// boxed 42.
    /// </summary>
    private object ConvertValue(Type type, string valueStr){
        if(type == typeof(string)){
            return valueStr;
        }
        else if(type == typeof(int)){
            return int.Parse(valueStr);
        }
        else if(type == typeof(float)){
            return float.Parse(valueStr);
        }
        else if(type == typeof(long)){
            return long.Parse(valueStr);
        }
        return valueStr;
    }

    
    /// <summary>
    /// Looked up by name from SystemController.commonView on first use and then cached, so later
    /// rows reuse the same template.
    /// </summary>
    private UIInput textInput {
        get {
            // 这段代码有新机器报错，所以重写了 
            if(null == _textInput){
                _textInput = SystemController.commonView.Find<UIInput>("textInput");
            }
            return _textInput;
        }
    }


    /*获取对象成员属性*/
    private PropertyInfo[] GetProperties(Type type) {
        // Without binding flags this returns the public instance and static properties of the
        // type.
        PropertyInfo[] properties = type.GetProperties();
        return properties;
    }
    /**缺省基本类型:直接赋值*/
    private bool IsBaseType(Type type) {
        return (type == typeof(string) || type == typeof(int) || type == typeof(float) || type == typeof(long));
    }
	private List<string> properties {
		get {
			if(null ==  _properties){
				_properties = new List<string>();
                _properties.Add("map_id");
                _properties.Add("currentposition");
                _properties.Add("terminalsition");
			}
			return _properties;
		}
	}
    private void OnClickLab(GameObject go) {
    }
    /// <summary>
    /// Moves the panel back to the centre, which undoes any drag. It rebuilds the rows only while
    /// isShowing, so the inputs show the object's values at that moment.
    /// </summary>
    protected override void ToShow(){
        transform.localPosition = Vector3.zero;
        if(isShowing) {
            UpdateData();
        }
        base.ToShow();
    }

	private PropertyInfo property;
    private object instance;
	/// <summary>
	/// Because visibility is toggled, calling this while the panel is shown hides it, even though
	/// the new arguments are still stored.
	/// </summary>
	public void DoShow(PropertyInfo property, object instance) {
		this.property = property;
        this.instance = instance;
		Show(!isShowing); //反转显示/隐藏
	}

	public override void Dispose(){
        if(formGo != null) {
		    GameUITools.ClearChild(formGo);
        }
		base.Dispose();
	}
    
}
