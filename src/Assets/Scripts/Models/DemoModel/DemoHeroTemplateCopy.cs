/// <summary>
/// Converts a demo hero template into a new HeroTemplate by assigning the fields one at a time.
/// This lets demo heroes go through the same HeroInfo construction as regular heroes.
/// </summary>
public class DemoHeroTemplateCopy : DemoHeroTemplate
{
    public static HeroTemplate ToHeroTtemplate(DemoHeroTemplate deomoHeroTemplate)
    {
        // Only the listed fields are carried over; any other HeroTemplate member keeps its default
        // value. A null argument throws NullReferenceException at the first field read.
        var heroTemplate = new HeroTemplate();
        heroTemplate.template_id = deomoHeroTemplate.template_id;
        heroTemplate.star_level = deomoHeroTemplate.star_level;
        heroTemplate.name = deomoHeroTemplate.name;
        heroTemplate.icon = deomoHeroTemplate.icon;
        heroTemplate.sex = deomoHeroTemplate.sex;
        heroTemplate.model = deomoHeroTemplate.model;
        heroTemplate.show_arg = deomoHeroTemplate.show_arg;
        heroTemplate.category = deomoHeroTemplate.category;
        heroTemplate.ability_category = deomoHeroTemplate.ability_category;
        heroTemplate.position = deomoHeroTemplate.position;
        heroTemplate.attack_distance = deomoHeroTemplate.attack_distance;
        heroTemplate.action_sequence = deomoHeroTemplate.action_sequence;
        heroTemplate.skill_list = deomoHeroTemplate.skill_list;
        heroTemplate.soul_stone = deomoHeroTemplate.soul_stone;
        heroTemplate.stone_amount = deomoHeroTemplate.stone_amount;
        heroTemplate.soul_position = deomoHeroTemplate.soul_position;
        heroTemplate.attribute = deomoHeroTemplate.attribute;
        heroTemplate.attribute_grow = deomoHeroTemplate.attribute_grow;
        heroTemplate.introduction = deomoHeroTemplate.introduction;
        heroTemplate.dialogue = deomoHeroTemplate.dialogue;
        heroTemplate.stone_from = deomoHeroTemplate.stone_from;
        heroTemplate.stone_from_1dList = deomoHeroTemplate.stone_from_1dList;
        heroTemplate.card2stone = deomoHeroTemplate.card2stone;
        heroTemplate.race_type = deomoHeroTemplate.race_type;

        return heroTemplate;
    }
}
