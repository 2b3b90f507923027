/*
 * Serves HeroTemplate objects from a preloaded string-keyed dictionary and asks views to open
 * through "eventOpenView" events carrying a ViewInfo with the panel name and, for the info panel,
 * the chosen template.
 */
using System;
using System.Collections.Generic;
using Interface.Base;

public class HeroGatherModel : EventDispatcher, IModel {

	//封装了所有的heroTemplate对象，其中包含手动封装的hero.attrbute属性
	public Dictionary<string,System.Object> HeroTemplateDic;
	
	public int Id {
		get { return 12; }
	}

	/// <summary>
	/// Returns null for unknown keys; HeroTemplateDic must be assigned before use.
	/// </summary>
	public HeroTemplate GetHeroTemplate(string id) {
		if(HeroTemplateDic.ContainsKey(id)){
			return (HeroTemplate)HeroTemplateDic[id];
		}
		return null;
	}
	
	public void OpenHeroInfoPanel(HeroTemplate heroTemplate) {
		ViewInfo viewInfo = new ViewInfo();
		viewInfo.viewType = "heroInfoPanel";
		viewInfo.data = heroTemplate;
		DispatchEvent (new CustomEvent ("eventOpenView", viewInfo));
	}
	
	public void OpenMainPanel() {
		ViewInfo viewInfo = new ViewInfo();
		viewInfo.viewType = "mainPanel";
		DispatchEvent (new CustomEvent ("eventOpenView", viewInfo));
	}
}
