using Microsoft.DirectX;
using MarilouPHX;
using Marilou.Entities;



namespace ImportVRML
{
}
