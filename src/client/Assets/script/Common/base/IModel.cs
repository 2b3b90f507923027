namespace Interface.Base
{
    /// <summary>
    /// 模块数据，Id为EnumModel.Id
    /// </summary>
    public interface IModel
    {
        int Id { get; }
    }
}
