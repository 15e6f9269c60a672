// Stand-ins for the asset packages that the scripts use: DOTween (DG.Tweening), the HWR weapon
// system's DamageManager, the minimap's bl_MiniMap and Realistic Car Controller's
// RCC_CarControllerV3. Each holds only the state that the game reads and writes.
using UnityEngine;

namespace DG.Tweening
{
    // Only the namespace is used; a namespace exists through a type.
    internal static class Placeholder
    {
    }
}

namespace HWRWeaponSystem
{
    public class DamageManager : MonoBehaviour
    {
        public int HP = 100;
    }
}

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
}
