using Microsoft.DirectX;



namespace ImportVRML
{
}
