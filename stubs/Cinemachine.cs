// Stand-in for the Cinemachine package: a virtual camera's priority and its post-processing profile.
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority;
    }
}

namespace Cinemachine.PostFX
{
    public class CinemachinePostProcessing : MonoBehaviour
    {
        public PostProcessProfile m_Profile;
    }
}
