/*
 * Turns a keyword read from a VRML-style scene file into the node object that will parse what
 * follows it. The keyword is lower-cased and then compared by exact equality against a fixed list,
 * and each match creates its own node type. The flag MaybeOneLineInstruction tells the method
 * whether the caller is at a place where a value on the same line may follow, and it changes two
 * outcomes. It decides how the keyword "solid" is read, and it decides which fallback node an
 * unknown keyword gets. Each call returns a fresh node, and only the nodes built from a listed
 * keyword have GenericNode set to false.
 */
using System;
using Microsoft.DirectX;

namespace ImportVRML
{
	/// <summary>
	/// Holds no state: the class only groups the static keyword lookup, so callers never create it.
	/// </summary>
	internal class VRMLNodes
	{
		/// <summary>
		/// Maps a lower-cased field or node keyword to the node object that parses it. Unknown
		/// keywords still yield a node, so parsing can continue past anything the importer does not
		/// model.
		/// </summary>
		public static VRMLNode FromFunction(string function, bool MaybeOneLineInstruction){
			// Stays null only when no branch below matches, or when "solid" arrives with
			// MaybeOneLineInstruction set; the fallback step keys on that null.
			VRMLNode ret = null;
			// Keywords are matched case-insensitively, so "Transform" and "TRANSFORM" give the
			// same node type.
			function = function.ToLower();
			// Comparisons are exact, so a keyword that contains another gets its own node. For
			// example "diffusecolor" never matches "color", and "centerofmass" never matches
			// "center". The order of the branches therefore changes nothing.
			if (function == "worldinfo"){
				ret = new VRMLNodeWORLDINFO();
			}else if (function == "transform"){
				ret = new VRMLNodeTRANSFORM();
			}else if (function == "pointlight"){
				ret = new VRMLNodePOINTLIGHT();
			}else if (function == "position"){
				ret = new VRMLNodePOSITION();
			}else if (function == "orientation"){
				ret = new VRMLNodeORIENTATION();
			}else if (function == "ambientintensity"){
				ret = new VRMLNodeAMBIENTINTENSITY();
			}else if (function == "attenuation"){
				ret = new VRMLNodeATTENUATION();
			}else if (function == "location"){
				ret = new VRMLNodeLOCATION();
			}else if (function == "translation"){
				ret = new VRMLNodeTRANSLATION();
			}else if (function == "rotation"){
				ret = new VRMLNodeROTATION();
			}else if (function == "skycolor"){
				ret = new VRMLNodeSKYCOLOR();
			}else if (function == "diffusecolor"){
				ret = new VRMLNodeDIFFUSECOLOR();
			}else if (function == "emissivecolor"){
				ret = new VRMLNodeEMISSIVECOLOR();
			}else if (function == "specularcolor"){
				ret = new VRMLNodeSPECULARCOLOR();
			}else if (function == "shininess"){
				ret = new VRMLNodeSHININESS();
			}else if (function == "color"){
				ret = new VRMLNodeCOLOR();
			}else if (function == "url"){
				ret = new VRMLNodeURL();
			}else if (function == "point"){
				ret = new VRMLNodePOINT();
			}else if (function == "coordindex"){
				ret = new VRMLNodeCOORDINDEX();
			}else if (function == "normalindex"){
				ret = new VRMLNodeNORMALINDEX();
			}else if (function == "vector"){
				ret = new VRMLNodeVECTOR();
			}else if (function == "creaseangle"){
				ret = new VRMLNodeCREASEANGLE();
			}else if (function == "texcoordindex"){
				ret = new VRMLNodeTEXCOORDINDEX();
			}else if (function == "coord"){
				ret = new VRMLNodeCOORD();
			}else if (function == "locked"){
				ret = new VRMLNodeLOCKED();
			}else if (function == "size"){
				ret = new VRMLNodeSIZE();
			}else if (function == "width"){
				ret = new VRMLNodeWIDTH();
			}else if (function == "height"){
				ret = new VRMLNodeHEIGHT();
			}else if (function == "radius"){
				ret = new VRMLNodeRADIUS();
			}else if (function == "name"){
				ret = new VRMLNodeNAME();
			}else if (function == "lookuptable"){
				ret = new VRMLNodeLOOKUPTABLE();
			}else if (function == "description"){
				ret = new VRMLNodeDESCRIPTION();
			}else if (function == "fieldofview"){
				ret = new VRMLNodeFIELDOFVIEW();
			}else if (function == "transparency"){
				ret = new VRMLNodeTRANSPARENCY();
			}else if (function == "density"){
				ret = new VRMLNodeDENSITY();
			}else if (function == "mass"){
				ret = new VRMLNodeMASS();
			}else if (function == "coulombfriction"){
				ret = new VRMLNodeCOULOMBFRICTION();
			}else if (function == "forcedependentslip"){
				ret = new VRMLNodeFORCEDEPENDENTSLIP();
			}else if (function == "maxvelocity"){
				ret = new VRMLNodeMAXVELOCITY();
			}else if (function == "maxforce"){
				ret = new VRMLNodeMAXFORCE();
			}else if (function == "maxposition"){
				ret = new VRMLNodeMAXPOSITION();
			}else if (function == "minposition"){
				ret = new VRMLNodeMINPOSITION();
			}else if (function == "top"){
				ret = new VRMLNodeTOP();
			}else if (function == "bottom"){
				ret = new VRMLNodeBOTTOM();
			}else if (function == "centerofmass"){
				ret = new VRMLNodeCENTEROFMASS();
			}else if (function == "controller"){
				ret = new VRMLNodeCONTROLLER();
			}else if (function == "selfcollision"){
				ret = new VRMLNodeSELFCOLLISION();
			}else if (function == "center"){
				ret = new VRMLNodeCENTER();
			}else if (function == "scale"){
				ret = new VRMLNodeSCALE();
			}else if (function == "intensity"){
				ret = new VRMLNodeINTENSITY();
			}else if (function == "castshadows"){
				ret = new VRMLNodeCASTSHADOWS();
			}else if (function == "geometry"){
				ret = new VRMLNodeGEOMETRY();
			}else if (function == "type"){
				ret = new VRMLNodeTYPE();
			}else if (function == "controllerargs"){
				ret = new VRMLNodeCONTROLLERARGS();
			}else if (function == "axlelength"){
				ret = new VRMLNodeAXLELENGTH();
			}else if (function == "wheelradius"){
				ret = new VRMLNodeWHEELRADIUS();
			}else if (function == "encodernoise"){
				ret = new VRMLNodeENCODERNOISE();
			}else if (function == "encoderresolution"){
				ret = new VRMLNodeENCODERRESOLUTION();
			}else if (function == "range"){
				ret = new VRMLNodeRANGE();
			}else if (function == "baudrate"){
				ret = new VRMLNodeBAUDRATE();
			}else if (function == "channel"){
				ret = new VRMLNodeCHANNEL();
			}else if (function == "solid"){
				// "solid" yields a solid node only when a block may follow. When a single-line
				// instruction is possible, ret stays null and the fallback below turns it into a
				// one-line node.
				if (!MaybeOneLineInstruction)
					ret = new VRMLNodeSOLID();
			}else if (function == "shape"){
				ret = new VRMLNodeSHAPE();
			}else if (function == "elevationgrid"){
				ret = new VRMLNodeELEVATIONGRID();
			}else if (function == "colorpervertex"){
				ret = new VRMLNodeCOLORPERVERTEX();
			}else if (function == "xdimension"){
				ret = new VRMLNodeXDIMENSION();
			}else if (function == "xspacing"){
				ret = new VRMLNodeXSPACING();
			}else if (function == "ydimension"){
				ret = new VRMLNodeYDIMENSION();
			}else if (function == "yspacing"){
				ret = new VRMLNodeYSPACING();
			}else if (function == "zdimension"){
				ret = new VRMLNodeZDIMENSION();
			}else if (function == "zspacing"){
				ret = new VRMLNodeZSPACING();
			}else if (function == "convex"){
				ret = new VRMLNodeCONVEX();
			}else if (function == "crosssection"){
				ret = new VRMLNodeCROSSSECTION();
			}else if (function == "spine"){
				ret = new VRMLNodeSPINE();
			}else if (function == "box"){
				ret = new VRMLNodeBOX();
			}else if (function == "sphere"){
				ret = new VRMLNodeSPHERE();
			}else if (function == "cylinder"){
				ret = new VRMLNodeCYLINDER();
			}else if (function == "material"){
				ret = new VRMLNodeMATERIAL();
			}else if (function == "children"){
				ret = new VRMLNodeCHILDREN();
			}else if (function == "breakpoint"){
				ret = new VRMLNodeBREAKPOINT();
			}else if (function == "servo"){
				ret = new VRMLNodeSERVO();
			} else if (function == "cylindersensor"){
				ret = new VRMLNodeCYLINDERSENSOR();
			}else if (function == "group"){
				ret = new VRMLNodeGROUP();
			} else if (function == "appearance")	{
				ret = new VRMLNodeAPPEARANCE();
			} else if (function == "distancesensor")	{
				ret = new VRMLNodeDISTANCESENSOR();
			} else if (function == "lightsensor")	{
				ret = new VRMLNodeLIGHTSENSOR();
			} else if (function == "led")	{
				ret = new VRMLNodeLED();
			} else if (function == "touchsensor")	{
				ret = new VRMLNodeTOUCHSENSOR();
			} else if (function == "bounce")	{
				// These keywords carry no data the importer uses, so they are read as one-line
				// nodes and their values are consumed without being interpreted.
				ret = new VRMLNodeOneLine();
			} else if (function == "model")	{
				ret = new VRMLNodeOneLine();
			} else if (function == "author")	{
				ret = new VRMLNodeOneLine();
			} else if (function == "constructor")	{
				ret = new VRMLNodeOneLine();
			} else if (function == "ccw")	{
				// Unlike the neighbouring keywords that get a plain one-line node, "ccw" has its
				// own node type, so its value reaches a dedicated parser.
				ret = new VRMLNodeCCW();
			} else if (function == "subdivision")	{
				ret = new VRMLNodeOneLine();
			} else if (function == "indexedfaceset")	{
				ret = new VRMLNodeINDEXEDFACESET();
			} else if (function == "texturetransform")	{
				ret = new VRMLNodeTEXTURETRANSFORM();
			} else if (function == "differentialwheels")	{
				ret = new VRMLNodeDIFFERENTIALWHEELS();
			} else if (function == "customrobot")	{
				ret = new VRMLNodeCUSTOMROBOT();
			} else if (function == "emitter")	{
				ret = new VRMLNodeEMITTER();
			} else if (function == "receiver") {
				ret = new VRMLNodeRECEIVER();
			}else if (function == "camera"){
				ret = new VRMLNodeCAMERA();
			}

			// The fallback depends on context. Where a one-line instruction is possible, a
			// one-line node consumes the rest of the line. Otherwise a plain node reads the
			// following block generically.
			if (ret == null){
				if (MaybeOneLineInstruction){
					ret = new VRMLNodeOneLine();
				}else{
					ret = new VRMLNode();
				}
			}else{
				// Only nodes created from a recognised keyword are marked as non-generic. The
				// fallback nodes keep whatever value of GenericNode their constructors set.
				ret.GenericNode = false;
			}
			// Never null: every path through the chain or the fallback assigns ret.
			return ret;
		}
	}
}
