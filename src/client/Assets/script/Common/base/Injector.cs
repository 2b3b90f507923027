/*
 * The constructor scans the assembly holding IModel for concrete IModel classes with a public
 * parameterless constructor, creates one instance of each and files it by Id. As a result, every
 * target asking for an id shares one object. RegisterController injects models at once.
 * InjectManager hands the manager only to controllers registered by then. ins points at the most
 * recently constructed injector.
 */
using System;
using System.Collections.Generic;

namespace Interface.Base
{
    /// <summary>
    /// 每个模块Id建一个共享的模块数据，注入给控制器和界面
    /// </summary>
    public class Injector : IInjector
    {
        public static Injector ins;

        private Dictionary<int, IModel> models = new Dictionary<int, IModel>();
        private List<IController> controllers = new List<IController>();

        public Injector()
        {
            foreach (Type t in typeof(IModel).Assembly.GetTypes())
            {
                if (t.IsAbstract || t.IsInterface || !typeof(IModel).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null)
                {
                    continue;
                }
                IModel model = (IModel)Activator.CreateInstance(t);
                // Which class wins a duplicate Id depends on GetTypes order; the loser is still
                // constructed, then dropped.
                if (models.ContainsKey(model.Id))
                {
                    DebugUtil.LogWarning("model id " + model.Id + " twice: " + t.Name);
                    continue;
                }
                models[model.Id] = model;
            }
            ins = this;
        }

        public IModel GetModel(int id)
        {
            IModel model;
            models.TryGetValue(id, out model);
            return model;
        }

        public void Inject(IModelInjection target)
        {
            if (target.ModelId != 0)
            {
                target.InjectModel(GetModel(target.ModelId));
            }
            int[] ids = target.OtherModelId;
            if (ids != null && ids.Length > 0)
            {
                // The list follows OtherModelId order and holds null for ids without a model.
                target.InjectOtherModels(new List<IModel>(Array.ConvertAll(ids, GetModel)));
            }
        }

        public void RegisterController(IController controller)
        {
            Inject(controller);
            controllers.Add(controller);
        }

        public void InjectManager(IManager manager)
        {
            foreach (IController controller in controllers)
            {
                controller.InjectManager(manager);
            }
        }
    }
}
