/*
 * Controller contract that only combines model injection, manager injection and IDisposable.
 */
using System;

namespace Interface.Base
{
    public interface IController : IModelInjection, IManagerInjection, IDisposable
    {
    }
}
