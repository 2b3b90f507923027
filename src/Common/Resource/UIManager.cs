using Interface.Base;
using UnityEngine;
using Utils;
using Battle;

namespace Utils
{
    /// <summary>
    /// Declares no members of its own beyond implementing IResourceManager.
    /// </summary>
    public class UIManager : IResourceManager
    {
    }
}
