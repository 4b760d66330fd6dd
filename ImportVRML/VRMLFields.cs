using System;
using System.Collections;
using Microsoft.DirectX;

namespace ImportVRML
{
	#region FIELD KINDS ##################################################################

	/// <summary>
	/// A field of numbers on one line, such as "translation 0 1 0". The class of the field gives
	/// how many numbers it takes and their VRML97 defaults; a number that can't be read keeps its
	/// default.
	/// </summary>
	class VRMLNodeNumbers : VRMLNodeOneLine
	{
		protected float[] _Values;

		public VRMLNodeNumbers()
			: this(0)
		{
		}

		public VRMLNodeNumbers(params float[] Defaults)
		{
			_Values = Defaults;
		}

		public float Value
		{
			get { return _Values[0]; }
		}

		public Vector3 Vector
		{
			get { return new Vector3(_Values[0], _Values[1], _Values[2]); }
		}

		public override bool Parse(VRMLNode nodeparent)
		{
			for (int i = 0; i < _Values.Length && IGetFloat(ref _Values[i]); i++) ;
			return true;
		}
	}

	/// <summary>
	/// Three numbers that default to zero, such as a position.
	/// </summary>
	class VRMLNodeVector3 : VRMLNodeNumbers
	{
		public VRMLNodeVector3()
			: base(0, 0, 0)
		{
		}
	}

	/// <summary>
	/// A list of numbers between brackets, such as "point [ 0 0 0, 1 0 0 ]": commas and line
	/// breaks separate the numbers as spaces do.
	/// </summary>
	class VRMLNodeList : VRMLNode
	{
		protected ArrayList _Values = new ArrayList();

		public override bool Parse(VRMLNode nodeparent)
		{
			Text = Unify(Text);
			float f = 0;
			while (IGetFloat(ref f))
				_Values.Add(f);
			return true;
		}
	}

	/// <summary>
	/// A quoted text on one line, such as the name in: name "robot"
	/// </summary>
	class VRMLNodeString : VRMLNodeOneLine
	{
		protected string _Value = "";

		public override bool Parse(VRMLNode nodeparent)
		{
			_Value = Text.Trim('"');
			return true;
		}
	}

	/// <summary>
	/// TRUE or FALSE on one line.
	/// </summary>
	class VRMLNodeBoolean : VRMLNodeOneLine
	{
		protected bool _Value;

		public override bool Parse(VRMLNode nodeparent)
		{
			_Value = Text.ToUpper() == "TRUE";
			return true;
		}
	}

	#endregion

	#region NUMBERS ######################################################################

	class VRMLNodeAXLELENGTH : VRMLNodeNumbers
	{
	}

	class VRMLNodeBAUDRATE : VRMLNodeNumbers
	{
	}

	class VRMLNodeCHANNEL : VRMLNodeNumbers
	{
	}

	class VRMLNodeCOULOMBFRICTION : VRMLNodeNumbers
	{
	}

	class VRMLNodeCREASEANGLE : VRMLNodeNumbers
	{
	}

	class VRMLNodeDENSITY : VRMLNodeNumbers
	{
	}

	class VRMLNodeENCODERNOISE : VRMLNodeNumbers
	{
	}

	class VRMLNodeENCODERRESOLUTION : VRMLNodeNumbers
	{
	}

	class VRMLNodeFIELDOFVIEW : VRMLNodeNumbers
	{
	}

	class VRMLNodeFORCEDEPENDENTSLIP : VRMLNodeNumbers
	{
	}

	class VRMLNodeINTENSITY : VRMLNodeNumbers
	{
	}

	class VRMLNodeMASS : VRMLNodeNumbers
	{
	}

	class VRMLNodeMAXFORCE : VRMLNodeNumbers
	{
	}

	class VRMLNodeMAXPOSITION : VRMLNodeNumbers
	{
	}

	class VRMLNodeMAXVELOCITY : VRMLNodeNumbers
	{
	}

	class VRMLNodeMINPOSITION : VRMLNodeNumbers
	{
	}

	class VRMLNodeRANGE : VRMLNodeNumbers
	{
	}

	class VRMLNodeSHININESS : VRMLNodeNumbers
	{
	}

	class VRMLNodeTRANSPARENCY : VRMLNodeNumbers
	{
	}

	class VRMLNodeWHEELRADIUS : VRMLNodeNumbers
	{
	}

	class VRMLNodeWIDTH : VRMLNodeNumbers
	{
	}

	class VRMLNodeXDIMENSION : VRMLNodeNumbers
	{
	}

	class VRMLNodeYDIMENSION : VRMLNodeNumbers
	{
	}

	class VRMLNodeZDIMENSION : VRMLNodeNumbers
	{
	}

	class VRMLNodeCENTER : VRMLNodeVector3
	{
	}

	class VRMLNodeCENTEROFMASS : VRMLNodeVector3
	{
	}

	class VRMLNodeEMISSIVECOLOR : VRMLNodeVector3
	{
	}

	class VRMLNodePOSITION : VRMLNodeVector3
	{
	}

	class VRMLNodeSPECULARCOLOR : VRMLNodeVector3
	{
	}

	class VRMLNodeORIENTATION : VRMLNodeNumbers
	{
		public VRMLNodeORIENTATION()
			: base(0, 0, 1, 0)
		{
		}
	}

	class VRMLNodeXSPACING : VRMLNodeNumbers
	{
		public VRMLNodeXSPACING()
			: base(1)
		{
		}
	}

	class VRMLNodeYSPACING : VRMLNodeNumbers
	{
		public VRMLNodeYSPACING()
			: base(1)
		{
		}
	}

	class VRMLNodeZSPACING : VRMLNodeNumbers
	{
		public VRMLNodeZSPACING()
			: base(1)
		{
		}
	}

	class VRMLNodeAMBIENTINTENSITY : VRMLNodeNumbers
	{
		public VRMLNodeAMBIENTINTENSITY()
			: base(0.2F)
		{
		}
	}

	class VRMLNodeDIFFUSECOLOR : VRMLNodeNumbers
	{
		public VRMLNodeDIFFUSECOLOR()
			: base(0.8F, 0.8F, 0.8F)
		{
		}
	}

	class VRMLNodeRADIUS : VRMLNodeNumbers
	{
		public VRMLNodeRADIUS()
			: base(1)
		{
		}

		public float Radius
		{
			get { return Value; }
		}
	}

	class VRMLNodeHEIGHT : VRMLNodeNumbers
	{
		public VRMLNodeHEIGHT()
			: base(2)
		{
		}

		public float Height
		{
			get { return Value; }
		}
	}

	class VRMLNodeSIZE : VRMLNodeNumbers
	{
		public VRMLNodeSIZE()
			: base(2, 2, 2)
		{
		}

		public Vector3 Size
		{
			get { return Vector; }
		}
	}

	class VRMLNodeLOCATION : VRMLNodeVector3
	{
		public Vector3 Location
		{
			get { return Vector; }
		}
	}

	class VRMLNodeATTENUATION : VRMLNodeNumbers
	{
		public VRMLNodeATTENUATION()
			: base(1, 0, 0)
		{
		}

		public Vector3 Attenuations
		{
			get { return Vector; }
		}
	}

	#endregion

	#region LISTS, TEXTS AND BOOLEANS ####################################################

	class VRMLNodeCOORDINDEX : VRMLNodeList
	{
	}

	class VRMLNodeLOOKUPTABLE : VRMLNodeList
	{
	}

	class VRMLNodeNORMALINDEX : VRMLNodeList
	{
	}

	class VRMLNodePOINT : VRMLNodeList
	{
	}

	class VRMLNodeTEXCOORDINDEX : VRMLNodeList
	{
	}

	class VRMLNodeVECTOR : VRMLNodeList
	{
	}

	class VRMLNodeCONTROLLER : VRMLNodeString
	{
	}

	class VRMLNodeCONTROLLERARGS : VRMLNodeString
	{
	}

	class VRMLNodeDESCRIPTION : VRMLNodeString
	{
	}

	class VRMLNodeNAME : VRMLNodeString
	{
	}

	class VRMLNodeTYPE : VRMLNodeString
	{
	}

	class VRMLNodeBOTTOM : VRMLNodeBoolean
	{
	}

	class VRMLNodeCASTSHADOWS : VRMLNodeBoolean
	{
	}

	class VRMLNodeCCW : VRMLNodeBoolean
	{
	}

	class VRMLNodeCOLORPERVERTEX : VRMLNodeBoolean
	{
	}

	class VRMLNodeCONVEX : VRMLNodeBoolean
	{
	}

	class VRMLNodeLOCKED : VRMLNodeBoolean
	{
	}

	class VRMLNodeSELFCOLLISION : VRMLNodeBoolean
	{
	}

	class VRMLNodeTOP : VRMLNodeBoolean
	{
	}

	#endregion

	#region PLACE AND LOOK ###############################################################

	/// <summary>
	/// Moves what follows it in its node, as in a Solid or a Transform, by its vector.
	/// </summary>
	class VRMLNodeTRANSLATION : VRMLNodeVector3
	{
		public override bool Execute(VRMLStack stack)
		{
			Matrix m = Matrix.Identity;
			m.M41 = _Values[0];
			m.M42 = _Values[1];
			m.M43 = _Values[2];
			stack.Transform.Transform = m * stack.Transform.Transform;
			return base.Execute(stack);
		}
	}

	/// <summary>
	/// Turns what follows it in its node by the angle (its fourth number, in radians) about the
	/// axis. Applied after the translation that precedes it, it turns about the translated
	/// origin.
	/// </summary>
	class VRMLNodeROTATION : VRMLNodeNumbers
	{
		public VRMLNodeROTATION()
			: base(0, 0, 1, 0)
		{
		}

		public override bool Execute(VRMLStack stack)
		{
			if (_Values[3] != 0)
			{
				stack.Transform.Transform = Matrix.RotationAxis(Vector, _Values[3]) * stack.Transform.Transform;
			}
			return base.Execute(stack);
		}
	}

	class VRMLNodeSCALE : VRMLNodeNumbers
	{
		public VRMLNodeSCALE()
			: base(1, 1, 1)
		{
		}

		public override bool Execute(VRMLStack stack)
		{
			Vector3 s = stack.Transform.Scale;
			stack.Transform.Scale = new Vector3(s.X * _Values[0], s.Y * _Values[1], s.Z * _Values[2]);
			return base.Execute(stack);
		}
	}

	/// <summary>
	/// Its translation, rotation and scale place its children only.
	/// </summary>
	class VRMLNodeTRANSFORM : VRMLNode
	{
		public override bool Execute(VRMLStack stack)
		{
			stack.PushTransform();
			bool v = base.Execute(stack);
			stack.PopTransform();
			return v;
		}
	}

	/// <summary>
	/// Sets the colours of the shapes that follow it from its fields, with the VRML97 defaults
	/// for those it leaves out: the ambient colour is the diffuse colour times the ambient
	/// intensity, and the transparency lowers the diffuse colour's alpha.
	/// </summary>
	class VRMLNodeMATERIAL : VRMLNode
	{
		public override bool Execute(VRMLStack stack)
		{
			this.PreExecute(stack);
			Vector3 d = this.GetChildNode<VRMLNodeDIFFUSECOLOR>(false).Vector;
			float a = this.GetChildNode<VRMLNodeAMBIENTINTENSITY>(false).Value;
			Vector3 s = this.GetChildNode<VRMLNodeSPECULARCOLOR>(false).Vector;
			Vector3 e = this.GetChildNode<VRMLNodeEMISSIVECOLOR>(false).Vector;
			stack.Diffuse = new Vector4(d.X, d.Y, d.Z, 1 - this.GetChildNode<VRMLNodeTRANSPARENCY>(false).Value);
			stack.Ambient = new Vector4(d.X * a, d.Y * a, d.Z * a, 1);
			stack.Specular = new Vector4(s.X, s.Y, s.Z, 1);
			stack.Emissive = new Vector4(e.X, e.Y, e.Z, 1);
			return base.Execute(stack);
		}
	}

	#endregion

	#region GEOMETRY #####################################################################

	class VRMLNodeCOORD : VRMLNode
	{
	}

	class VRMLNodeGEOMETRY : VRMLNode
	{
	}

	/// <summary>
	/// A mesh. Its "solid" field is one line, not a Solid node.
	/// </summary>
	class VRMLNodeINDEXEDFACESET : VRMLNode
	{
		public override bool IsLocalInstruction(string function)
		{
			return function.ToLower() == "solid";
		}
	}

	#endregion
}
