/*
 * Injector.Inject passes the model for ModelId to InjectModel unless that id is 0. It passes one
 * model per OtherModelId entry, in order, to InjectOtherModels.
 */
using System.Collections.Generic;

namespace Interface.Base
{
    /// <summary>
    /// 按ModelId/OtherModelId注入模块数据
    /// </summary>
    public interface IModelInjection
    {
        int ModelId { get; }
        void InjectModel(IModel modelI);
        int[] OtherModelId { get; }
        void InjectOtherModels(List<IModel> modelsI);
    }
}
