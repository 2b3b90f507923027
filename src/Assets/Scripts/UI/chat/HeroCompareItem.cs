/*
 * List item that shows a hero's icon with quality, level and star from a detail record, using the
 * injected HeroModel to find the template.
 */
using Interface.Base;

public class HeroCompareItem : BaseView {

	private HeroModel model;

	public void UpdateData(pb.map_hero_detail detail)
	{
		base.Start();
		// This needs InjectModel to have run first; model is null until then.
		HeroTemplate t = model.GetHeroTemplate(detail.template_id, detail.star_lv);
		HeroHelper.ShowHeroIcon(gameObject, t.icon, false, detail.quality_lv, detail.level, detail.star_lv);
	}

	public override int ModelId {
		get {
			return (int)EnumModel.Id.hero;
		}
	}

	public override void InjectModel (IModel modelI)
	{
		model = modelI as HeroModel;
	}
}
