/*
 * Turns a parsed VRML node tree into engine entities, with each node class overriding Parse or
 * Execute and passing a shared VRMLStack down the tree. Grouping nodes bracket the base execution
 * with PushTransform and PopTransform so transform changes stay local to their subtree. BOX,
 * SPHERE, CYLINDER and ELEVATIONGRID build a physics entity when the stack has both Solid and
 * BoundingObject set, and a render-only entity otherwise. They register it with stack.PHX and,
 * except for the grid, record it in the stack's created-entity list. A SOLID node runs its subtree
 * on a copied stack, merges matching physics and render primitives, gathers the physics entities
 * under one body and re-parents the leftover render entities. Several leaf nodes only parse,
 * either reading a value or writing their text to the console.
 */
using System;
using System.Drawing;
using System.Collections;
using Microsoft.DirectX;
using BelrivelPHX;
using Belrivel.Entities;
using Belrivel.Static;

namespace ImportVRML
{
	#region NODE ONE LINE ################################################################

	class VRMLNodeOneLine : VRMLNode
	{
		public VRMLNodeOneLine()
		{
			// Puts the node into one-line instruction mode through the base class as soon as it is
			// constructed.
			this.ForceOneLineInstruction(true);
		}

		/// <summary>
		/// Accepts the node without reading any content; BREAKPOINT inherits this.
		/// </summary>
		public override bool Parse(VRMLNode nodeparent)
		{
			return true;
		}
	}

	#endregion

	#region NODE BREAKPOINT ##############################################################

	/// <summary>
	/// A one-line node whose content is skipped at parse time and whose execution adds nothing to
	/// the base behaviour.
	/// </summary>
	class VRMLNodeBREAKPOINT : VRMLNodeOneLine
	{
		#region IGNORE #### PARSE

		public override bool IgnoreParse
		{
			get { return true; }
		}

		#endregion

		#region EXECUTE
		public override bool Execute(VRMLStack stack)
		{
			return base.Execute(stack);
		}
		#endregion
	}

	#endregion

	#region NODE CHILDREN ################################################################

	class VRMLNodeCHILDREN : VRMLNode
	{
		#region EXECUTE
		/// <summary>
		/// PreExecute runs against the stack before the push, and the pop after the base execution
		/// restores the transform that was current before it.
		/// </summary>
		public override bool Execute(VRMLStack stack)
		{
			this.PreExecute(stack);
			stack.PushTransform();
			bool v = base.Execute(stack);
			stack.PopTransform();
			return v;
		}

		#endregion
	}

	#endregion

	#region NODE SOLID ###################################################################

	class VRMLNodeSOLID : VRMLNode
	{
		public VRMLNodeSOLID()
			: base()
		{
		}

		#region METHODS
		/// <summary>
		/// Two floats match when they differ by less than 0.005, so 1.000 and 1.004 match but 1.000
		/// and 1.010 do not.
		/// </summary>
		private bool Acceptable(float f1, float f2)
		{
			if (Math.Abs(f1 - f2) < 0.005) return true;
			return false;
		}

		/// <summary>
		/// Compares component by component and returns false at the first axis outside the
		/// tolerance.
		/// </summary>
		private bool Acceptable(Vector3 v1, Vector3 v2)
		{
			if (Acceptable(v1.X, v2.X) == false) return false;
			if (Acceptable(v1.Y, v2.Y) == false) return false;
			if (Acceptable(v1.Z, v2.Z) == false) return false;

			return true;
		}

		#endregion

		#region COLLAPSE


		/// <summary>
		/// Matches a physics primitive with a render primitive of the same kind when their absolute
		/// translations (M41 to M43) and their physics scales agree within tolerance; rotation is
		/// not compared. On a match, a fresh table is serialized from the render entity and then
		/// passed to the physics entity's shape. The true result tells the caller it may drop the
		/// render entity.
		/// </summary>
		protected bool CollapseEntities(EntityPhysics p, EntityRenderBasic b)
		{
			bool result = false;

			// && binds tighter than ||, so each line tests exactly one physics/render class pair.
			if (p.GetClass() == "box" && b.GetClass() == "rbox" ||
				p.GetClass() == "sphere" && b.GetClass() == "rsphere" ||
				p.GetClass() == "cylinder" && b.GetClass() == "rcylinder")
			{
				Matrix matp = p.GetAbsoluteMatrix();
				Matrix matb = b.GetAbsoluteMatrix();

				if (Acceptable(matp.M41, matb.M41) &&
					Acceptable(matp.M42, matb.M42) &&
					Acceptable(matp.M43, matb.M43))
				{
					Vector3 scaleP = p.GetPhysicsScale();
					Vector3 scaleB = b.GetPhysicsScale();
					if (Acceptable(scaleP, scaleB))
					{
						Hashtable h = new Hashtable();
						b.Serialize(h, true);
						p.GetShape().Serialize(h, false);
						result = true;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Merges render entities into matching physics entities within the list, removing each
		/// merged render entity from both the list and PHX, and returns how many physics entities
		/// the list held before merging.
		/// </summary>
		protected int CollapseEntities(PHX phx, ArrayList a)
		{
			// compter le nombre de physics

			int nbphysics = 0;
			for (int i = 0; i < a.Count; i++)
			{
				EntityPhysics p = a[i] as EntityPhysics;
				if (p != null) nbphysics++;
			}

			// The bound is read again on every pass because removals shrink the list. Example:
			// with [rbox R, box P] that match, i=0 finds P at j=1, removes R, and i-- then the
			// loop's i++ brings i back to 0. Since 0 < 0 fails, the loop ends, and the method
			// returns 1.
			for (int i = 0; i < (a.Count - 1); i++)
			{
				bool ap = false;
				Entity ei = a[i] as Entity;
				if (Tools.TypeContainsType(typeof(EntityPhysics), ei.GetType()))
				{
					ap = true;
				}

				// A physics entity at i absorbs at most one later render entity per pass, because
				// the inner loop breaks after the first merge.
				for (int j = i + 1; j < a.Count; j++)
				{
					Entity ej = a[j] as Entity;
					if (ap)
					{
						if (Tools.TypeContainsType(typeof(EntityRenderBasic), ej.GetType()))
						{
							if (CollapseEntities(ei as EntityPhysics, ej as EntityRenderBasic))
							{
								a.Remove(ej);
								phx.FrontalRemoveEntity(ej);
								break;
							}
						}
					}
					else
					{
						// A render entity at i looks for a later physics entity instead. The i--
						// after removing it makes the element that shifted into slot i get
						// examined next.
						if (Tools.TypeContainsType(typeof(EntityRenderBasic), ei.GetType()))
						{
							if (Tools.TypeContainsType(typeof(EntityPhysics), ej.GetType()))
							{
								if (CollapseEntities(ej as EntityPhysics, ei as EntityRenderBasic))
								{
									a.Remove(ei);
									phx.FrontalRemoveEntity(ei);
									i--;
									break;
								}
							}
						}

					}
				}
			}

			return nbphysics;
		}

		#endregion

		#region EXECUTE
		/// <summary>
		/// Runs the subtree on a copy of the stack with Solid set and an emptied created-entity
		/// list. Geometry nodes below that also see BoundingObject therefore build physics
		/// entities, and every geometry node records its entity in s.CreatedEntities for the
		/// grouping that follows.
		/// </summary>
		public override bool Execute(VRMLStack stack)
		{
			this.PreExecute(stack);
			VRMLStack s = stack.Copy();
			s.Solid = true;
			s.CreatedEntities.Clear();
			bool v = base.Execute(s);

			EntityBody body = null;
			// collapser les render et les physiques
			int nbphysics = CollapseEntities(stack.PHX, s.CreatedEntities);
			// A body is created only when at least one physics entity was collected; otherwise
			// body stays null.
			if (nbphysics != 0)
			{
				EntityPhysics shapefirst = null;
				SupportedEntity cb = SupportedEntities.Query("body");
				EntityBody b = stack.PHX.AutoCreateEntity("", cb) as EntityBody;
				b.Startup();
				stack.PHX.FrontalAddEntity(b);
				body = b;
				Matrix matrix = Matrix.Identity;

				bool pfirst = true;
				// Each physics entity is attached to the body and removed from the list, and i--
				// keeps the next element from being skipped.
				for (int i = 0; i < s.CreatedEntities.Count; i++)
				{
					EntityPhysics physics = s.CreatedEntities[i] as EntityPhysics;
					if (physics != null)
					{
						if (shapefirst == null) shapefirst = physics;
						// restituer l'attache
						b.AttachEntityToBody(physics);
						if (pfirst)
						{
							Matrix mat = physics.GetAbsoluteMatrix();
							matrix.M41 = mat.M41;
							matrix.M42 = mat.M42;
							matrix.M43 = mat.M43;
							pfirst = false;
						}
						else
						{
							Matrix mat = physics.GetAbsoluteMatrix();
							// Each later physics entity is blended half and half with the running
							// position, so this is not an arithmetic mean. X positions 0, 2 and 4
							// give 0, then 1, then 2.5.
							matrix.M41 = (matrix.M41 * 0.5F) + (mat.M41 * 0.5F);
							matrix.M42 = (matrix.M42 * 0.5F) + (mat.M42 * 0.5F);
							matrix.M43 = (matrix.M43 * 0.5F) + (mat.M43 * 0.5F);
						}
						s.CreatedEntities.Remove(physics);
						i--;
					}
				}
				// Only the translation is set; the body's rotation stays identity.
				b.SetRelativeMatrix(matrix);

				// Remaining render entities are re-parented to the first physics entity. Each
				// one's absolute matrix is read before AttachTo and multiplied by the inverse of
				// the parent's absolute matrix, so its world placement is kept.
				if (shapefirst != null)
				{
					for (int i = 0; i < s.CreatedEntities.Count; i++)
					{
						EntityRender render = s.CreatedEntities[i] as EntityRender;
						if (render != null)
						{
							Matrix matr = render.GetAbsoluteMatrix();
							render.AttachTo(shapefirst);
							Matrix mats = shapefirst.GetAbsoluteMatrix();
							mats.Invert();
							matr *= mats;
							render.SetRelativeMatrix(matr);
							s.CreatedEntities.Remove(render);
							i--;
						}
					}
				}
			}

			// With a body, any render entity still listed is attached to the body in the same
			// placement-preserving way. Without a body, nothing in this solid had physics, so the
			// leftovers are handed to the caller's list; when the caller is an enclosing SOLID,
			// that list is its own copy, which it then processes.
			if (s.CreatedEntities.Count != 0)
			{
				if (body != null)
				{
					for (int i = 0; i < s.CreatedEntities.Count; i++)
					{
						EntityRender render = s.CreatedEntities[i] as EntityRender;
						if (render != null)
						{
							Matrix matr = body.GetAbsoluteMatrix();
							render.AttachTo(body);
							Matrix mats = body.GetAbsoluteMatrix();
							mats.Invert();
							matr *= mats;
							render.SetRelativeMatrix(matr);
							s.CreatedEntities.Remove(render);
							i--;
						}
					}
				}
				else
				{
					stack.CreatedEntities.AddRange(s.CreatedEntities);
				}
			}

			return v;
		}

		#endregion
	}

	#endregion

	#region NODE DISTANCESENSOR ###########################################################

	/// <summary>
	/// DISTANCESENSOR, LED, LIGHTSENSOR, EMITTER, CAMERA, RECEIVER and TOUCHSENSOR add nothing of
	/// their own, and each Execute defers to the SOLID behaviour.
	/// </summary>
	class VRMLNodeDISTANCESENSOR : VRMLNodeSOLID
	{
		#region EXECUTE

		public override bool Execute(VRMLStack stack)
		{
			return base.Execute(stack);
		}
		#endregion

	}

	#endregion

	#region NODE LED ###########################################################

	internal class VRMLNodeLED : VRMLNodeSOLID
	{
		public override bool Execute(VRMLStack stack)
		{
			return base.Execute(stack);
		}
	}

	#endregion

	#region NODE LIGHTSENSOR ###########################################################

	class VRMLNodeLIGHTSENSOR : VRMLNodeSOLID
	{
		#region EXECUTE

		public override bool Execute(VRMLStack stack)
		{
			return base.Execute(stack);
		}
		#endregion

	}

	#endregion

	#region NODE EMITTER ###########################################################

	class VRMLNodeEMITTER : VRMLNodeSOLID
	{
		#region EXECUTE

		public override bool Execute(VRMLStack stack)
		{
			return base.Execute(stack);
		}
		#endregion

	}

	#endregion

	#region NODE CAMERA ##################################################################

	class VRMLNodeCAMERA : VRMLNodeSOLID
	{
		#region EXECUTE
		public override bool Execute(VRMLStack stack)
		{
			return base.Execute(stack);
		}
		#endregion
	}

	#endregion

	#region NODE RECEIVER ################################################################

	class VRMLNodeRECEIVER : VRMLNodeSOLID
	{
		#region EXECUTE

		public override bool Execute(VRMLStack stack)
		{
			return base.Execute(stack);
		}
		#endregion

	}

	#endregion

	#region NODE TOUCHSENSOR #############################################################

	class VRMLNodeTOUCHSENSOR : VRMLNodeSOLID
	{
		#region EXECUTE

		public override bool Execute(VRMLStack stack)
		{
			return base.Execute(stack);
		}
		#endregion

	}
	#endregion

	#region NODE SERVO ###################################################################

	class VRMLNodeSERVO : VRMLNodeSOLID
	{
		#region EXECUTE

		/// <summary>
		/// Runs the SOLID behaviour inside its own pushed transform. After the pop it creates a
		/// hinge joint, adds it to PHX and places it at the stack's current transform, which is the
		/// transform as restored by the pop.
		/// </summary>
		public override bool Execute(VRMLStack stack)
		{
			this.PreExecute(stack);
			stack.PushTransform();
			bool v = base.Execute(stack);
			stack.PopTransform();

			EntityJointHinge joint;
			SupportedEntity cj = SupportedEntities.Query("hinge");
			joint = stack.PHX.AutoCreateEntity("", cj) as EntityJointHinge;
			joint.Startup();
			stack.PHX.FrontalAddEntity(joint);
			joint.SetRelativeMatrix(stack.Transform.Transform);

			return v;
		}
		#endregion
	}

	#endregion

	#region NODE CYLINDERSENSOR ##########################################################
	/// <summary>
	/// Inherits the servo execution, so it also produces a hinge; Parse accepts the node without
	/// reading content.
	/// </summary>
	class VRMLNodeCYLINDERSENSOR : VRMLNodeSERVO
	{
		public override bool Parse(VRMLNode nodeparent)
		{
			return true;
		}

	}
	#endregion

	#region NODE CUSTOMROBOT #########################################################################

	/// <summary>
	/// CUSTOMROBOT and DIFFERENTIALWHEELS below only defer to the SOLID behaviour.
	/// </summary>
	class VRMLNodeCUSTOMROBOT : VRMLNodeSOLID
	{
		#region EXECUTE

		public override bool Execute(VRMLStack stack)
		{
			return base.Execute(stack);
		}
		#endregion


	}

	#endregion

	#region NODE DIFFERENTIALWHEELS ##########################################################################

	class VRMLNodeDIFFERENTIALWHEELS : VRMLNodeSOLID
	{
		#region EXECUTE

		public override bool Execute(VRMLStack stack)
		{
			return base.Execute(stack);
		}
		#endregion

	}

	#endregion

	#region NODE APPEARANCE ##############################################################

	class VRMLNodeAPPEARANCE : VRMLNode
	{
		#region EXECUTE
		/// <summary>
		/// The push and pop keep any transform change made beneath this node out of its siblings.
		/// </summary>
		public override bool Execute(VRMLStack stack)
		{
			stack.PushTransform();
			bool v = base.Execute(stack);
			stack.PopTransform();
			return v;
		}

		#endregion

	}

	#endregion

	#region NODE TEXTURETRANSFORM ###########################################################

	class VRMLNodeTEXTURETRANSFORM : VRMLNode
	{
		#region EXECUTE

		public override bool Execute(VRMLStack stack)
		{
			stack.PushTransform();
			bool v = base.Execute(stack);
			stack.PopTransform();
			return v;
		}
		#endregion

	}

	#endregion

	#region NODE GROUP ###################################################################

	class VRMLNodeGROUP : VRMLNode
	{
		#region EXECUTE

		public override bool Execute(VRMLStack stack)
		{
			stack.PushTransform();
			bool v = base.Execute(stack);
			stack.PopTransform();
			return v;
		}
		#endregion

	}

	#endregion

	#region NODE WORLDINFO ################################################################

	/// <summary>
	/// Content of this node is skipped at parse time.
	/// </summary>
	class VRMLNodeWORLDINFO : VRMLNode
	{
		#region IGNORE #### PARSE

		public override bool IgnoreParse
		{
			get { return true; }
		}

		#endregion

	}

	#endregion

	#region NODE LIGHT ###################################################################

	/// <summary>
	/// Holds a location that defaults to the origin and attenuations that default to (1, 0, 0).
	/// Subclasses overwrite them from child nodes.
	/// </summary>
	class VRMLNodeLIGHT : VRMLNode
	{
		#region MEMBERS
		protected Vector3 _Location;
		protected Vector3 _Attenuations;
		#endregion

		#region INSTRUCTIONS

		public VRMLNodeLIGHT()
		{
			_Location = new Vector3(0, 0, 0);
			_Attenuations = new Vector3(1, 0, 0);
		}

		/// <summary>
		/// Treats only the field name color as local to this node, in any letter case because the
		/// name is lower-cased first.
		/// </summary>
		public override bool IsLocalInstruction(string function)
		{
			if (function.ToLower() == "color") return true;
			return false;
		}

		#endregion

		#region PROPRIETES
		public Vector3 Location
		{
			get { return _Location; }
		}
		#endregion

		#region EXECUTE
		public override bool Execute(VRMLStack stack)
		{
			stack.PushTransform();
			bool v = base.Execute(stack);
			stack.PopTransform();
			return v;
		}

		#endregion

	}

	#endregion

	#region NODE ELEVATIONGRID ###########################################################

	class VRMLNodeELEVATIONGRID : VRMLNodeLIGHT
	{
		#region NODE
		public VRMLNodeELEVATIONGRID()
			: base()
		{
		}
		#endregion

		#region EXECUTE
		/// <summary>
		/// Inherits from LIGHT, so color is also a local instruction here. Reads the X and Z
		/// dimension and spacing children and builds one flat grid entity.
		/// </summary>
		public override bool Execute(VRMLStack stack)
		{
			this.PreExecute(stack);
			stack.PushTransform();

			VRMLNodeXDIMENSION xdimension = this.GetChildNode<VRMLNodeXDIMENSION>(false);
			VRMLNodeXSPACING xspacing = this.GetChildNode<VRMLNodeXSPACING>(false);
			VRMLNodeZDIMENSION zdimension = this.GetChildNode<VRMLNodeZDIMENSION>(false);
			VRMLNodeZSPACING zspacing = this.GetChildNode<VRMLNodeZSPACING>(false);

			EntityMoveable f = null;

			// A dimension counts the grid's points, so the grid spans one spacing less than
			// dimension times spacing along each axis; for an x dimension of 11 and an x spacing
			// of 0.5 the width is 5.
			float width = (xdimension.Value - 1) * xspacing.Value;
			float length = (zdimension.Value - 1) * zspacing.Value;

			// A physics rectangle is chosen only when both BoundingObject and Solid are set;
			// otherwise a render plane is built. Either way the Y scale is 0, so the grid is flat.
			if (stack.BoundingObject && stack.Solid)
			{
				SupportedEntity cr = SupportedEntities.Query("rectangle2D");
				EntityGeomMeshRectangle2D rectangle = stack.PHX.AutoCreateEntity("", cr) as EntityGeomMeshRectangle2D;
				rectangle.Startup();
				stack.PHX.FrontalAddEntity(rectangle);
				rectangle.SetPhysicsScale(new Vector3(width, 0, length), new Vector3(1, 0, 1));
				// The segment counts come from the dimensions truncated to integers, one less
				// than the points, so 11.7 gives 10 segments.
				rectangle.SetSegments((int)(xdimension.Value) - 1, (int)(zdimension.Value) - 1);
				f = rectangle;
			}
			else
			{
				SupportedEntity cp = SupportedEntities.Query("rplane");
				EntityRenderPlane plane = stack.PHX.AutoCreateEntity("", cp) as EntityRenderPlane;
				plane.Startup();
				stack.PHX.FrontalAddEntity(plane);
				plane.SetPhysicsScale(new Vector3(width, 0, length), new Vector3(1, 0, 1));
				plane.SegsX = (int)(xdimension.Value) - 1;
				plane.SegsY = (int)(zdimension.Value) - 1;
				f = plane;
			}

			if (f != null)
			{
				// Offsets the grid by half its width and half its length before the node's
				// transform, so width 5 and length 3 give an offset of (2.5, 0, 1.5). Because
				// DirectX multiplies row vectors, m * transform applies the offset in the node's
				// local frame. The grid entity is not pushed to the created-entity list, so an
				// enclosing SOLID neither merges nor re-parents it.
				Matrix m = Matrix.Identity;
				m.M41 = width / 2;
				m.M43 = length / 2;
				f.SetRelativeMatrix(m * stack.Transform.Transform);
			}

			bool v = base.Execute(stack);

			stack.PopTransform();
			return v;
		}
		#endregion

	}

	#endregion

	#region NODE POINTLIGHT ##############################################################

	class VRMLNodePOINTLIGHT : VRMLNodeLIGHT
	{
		#region NODE
		public VRMLNodePOINTLIGHT()
			: base()
		{
		}
		#endregion

		#region EXECUTE
		/// <summary>
		/// Reads the location, attenuation, color and radius children and stores the location and
		/// attenuations in the inherited fields, so Location reports them afterwards.
		/// </summary>
		public override bool Execute(VRMLStack stack)
		{
			this.PreExecute(stack);
			stack.PushTransform();
			VRMLNodeLOCATION location = this.GetChildNode<VRMLNodeLOCATION>(false);
			VRMLNodeATTENUATION attenuation = this.GetChildNode<VRMLNodeATTENUATION>(false);
			VRMLNodeCOLOR color = this.GetChildNode<VRMLNodeCOLOR>(false);
			VRMLNodeRADIUS radius = this.GetChildNode<VRMLNodeRADIUS>(false);

			_Location = location.Location;
			_Attenuations = attenuation.Attenuations;
			SupportedEntity cl = SupportedEntities.Query("rlight");
			EntityRenderLight light = stack.PHX.AutoCreateEntity("", cl) as EntityRenderLight;

			light.Startup();
			// The light's position comes from the location field alone; the stack's transform is
			// not applied to it.
			light.SetRelativePosition(_Location);
			stack.PHX.FrontalAddEntity(light);
			light.SetStyle(LightStyle.PointLight);
			light.SetAttenuations(_Attenuations.X, _Attenuations.Y, _Attenuations.Z);
			// Only the RGB of the colour is used as diffuse, and the alpha is dropped.
			light.SetDiffuse(new Vector3(color.Color.X, color.Color.Y, color.Color.Z));
			light.SetRange(radius.Radius, 0);
			bool v = base.Execute(stack);

			stack.PopTransform();
			return v;
		}
		#endregion

	}

	#endregion

	#region NODE CYLINDER ################################################################

	class VRMLNodeCYLINDER : VRMLNode
	{
		#region NODE

		public VRMLNodeCYLINDER()
			: base()
		{
		}
		#endregion

		#region EXECUTE

		/// <summary>
		/// Builds a physics cylinder or a render cylinder, depending on the stack flags.
		/// </summary>
		public override bool Execute(VRMLStack stack)
		{
			this.PreExecute(stack);
			stack.PushTransform();

			System.Console.WriteLine("CYLINDER solid : " + stack.Solid.ToString() + " BoundingObject:" + stack.BoundingObject.ToString());

			VRMLNodeHEIGHT height = this.GetChildNode<VRMLNodeHEIGHT>(false);
			VRMLNodeRADIUS radius = this.GetChildNode<VRMLNodeRADIUS>(false);

			EntityMoveable e = null;
			EntityRenderBasic rb = null;
			// Diameter goes on X and Y and height on Z, so radius 0.5 and height 2 give a scale of
			// (1, 1, 2).
			Vector3 v3 = new Vector3(radius.Radius * 2, radius.Radius * 2, height.Height);
			if (stack.Solid && stack.BoundingObject)
			{
				SupportedEntity cc = SupportedEntities.Query("cylinder");
				EntityCylinder cy = stack.PHX.AutoCreateEntity("", cc) as EntityCylinder;
				cy.Startup();
				stack.PHX.FrontalAddEntity(cy);
				e = cy;
				rb = cy.GetShape() as EntityRenderBasic;
				// Recording the entity lets an enclosing SOLID merge or re-parent it.
				stack.PushCreatedEntity(cy);
			}
			else
			{
				SupportedEntity cr = SupportedEntities.Query("rcylinder");
				EntityRenderCylinder rcy = stack.PHX.AutoCreateEntity("", cr) as EntityRenderCylinder;
				rcy.Startup();
				stack.PHX.FrontalAddEntity(rcy);
				e = rcy;
				rb = rcy;
				stack.PushCreatedEntity(rcy);
			}

			if (e != null)
			{
				e.SetPhysicsScale(v3, new Vector3(1, 1, 1));
				// A quarter turn about X, applied before the node transform, moves the entity's Z
				// axis onto Y, which is the VRML cylinder axis.
				Matrix deltaAxe = Matrix.RotationX((float)(Math.PI / 2F));
				e.SetRelativeMatrix(deltaAxe * stack.Transform.Transform);
			}
			if (rb != null)
			{
				// The material comes from the stack's current colours. In the physics branch it
				// goes to the shape, and it is skipped when the shape is not an EntityRenderBasic.
				Color ambient = VRMLNode.ToColor(stack.Ambient);
				Color diffuse = VRMLNode.ToColor(stack.Diffuse);
				Color specular = VRMLNode.ToColor(stack.Specular);
				Color emissive = VRMLNode.ToColor(stack.Emissive);
				rb.SetMaterial(ambient, diffuse, specular, emissive, 0);
			}

			bool v = base.Execute(stack);

			stack.PopTransform();
			return v;
		}
		#endregion

	}

	#endregion

	#region NODE BOX #####################################################################

	class VRMLNodeBOX : VRMLNode
	{
		#region NODE
		public VRMLNodeBOX()
			: base()
		{
		}
		#endregion

		#region EXECUTE
		/// <summary>
		/// Builds a physics box or a render box. The size child is used directly as the scale, and
		/// no rotation is added to the stack transform.
		/// </summary>
		public override bool Execute(VRMLStack stack)
		{
			this.PreExecute(stack);
			stack.PushTransform();

			System.Console.WriteLine("BOX solid : " + stack.Solid.ToString() + " BoundingObject:" + stack.BoundingObject.ToString() + " shape: " + stack.Shape);

			VRMLNodeSIZE size = this.GetChildNode<VRMLNodeSIZE>(false);

			EntityMoveable e = null;
			EntityRenderBasic rb = null;

			if (stack.Solid && stack.BoundingObject)
			{
				SupportedEntity cb = SupportedEntities.Query("box");
				EntityBox box = stack.PHX.AutoCreateEntity("", cb) as EntityBox;
				box.Startup();
				stack.PHX.FrontalAddEntity(box);
				e = box;
				rb = box.GetShape() as EntityRenderBasic;
				stack.PushCreatedEntity(box);
			}
			else
			{
				SupportedEntity cr = SupportedEntities.Query("rbox");
				EntityRenderBox rbox = stack.PHX.AutoCreateEntity("", cr) as EntityRenderBox;
				rbox.Startup();
				stack.PHX.FrontalAddEntity(rbox);
				e = rbox;
				rb = rbox;
				stack.PushCreatedEntity(rbox);
			}

			if (e != null)
			{
				e.SetPhysicsScale(size.Size, new Vector3(1, 1, 1));
				e.SetRelativeMatrix(stack.Transform.Transform);
			}
			if (rb != null)
			{
				Color ambient = VRMLNode.ToColor(stack.Ambient);
				Color diffuse = VRMLNode.ToColor(stack.Diffuse);
				Color specular = VRMLNode.ToColor(stack.Specular);
				Color emissive = VRMLNode.ToColor(stack.Emissive);
				rb.SetMaterial(ambient, diffuse, specular, emissive, 0);
			}


			bool v = base.Execute(stack);

			stack.PopTransform();
			return v;
		}

		#endregion
	}

	#endregion

	#region NODE SPHERE ##################################################################

	class VRMLNodeSPHERE : VRMLNode
	{
		#region NODE
		public VRMLNodeSPHERE()
			: base()
		{
		}
		#endregion

		#region EXECUTE
		/// <summary>
		/// Builds a physics sphere or a render sphere scaled to the diameter on every axis, so
		/// radius 1.5 gives (3, 3, 3).
		/// </summary>
		public override bool Execute(VRMLStack stack)
		{
			this.PreExecute(stack);
			stack.PushTransform();

			System.Console.WriteLine("SPHERE solid : " + stack.Solid.ToString() + " BoundingObject:" + stack.BoundingObject.ToString());

			VRMLNodeRADIUS radius = this.GetChildNode<VRMLNodeRADIUS>(false);

			EntityMoveable e = null;
			EntityRenderBasic rb = null;

			if (stack.Solid && stack.BoundingObject)
			{
				SupportedEntity cs = SupportedEntities.Query("sphere");
				EntitySphere sphere = stack.PHX.AutoCreateEntity("", cs) as EntitySphere;
				sphere.Startup();
				stack.PHX.FrontalAddEntity(sphere);
				e = sphere;
				rb = sphere.GetShape() as EntityRenderBasic;
				stack.PushCreatedEntity(sphere);
			}
			else
			{
				SupportedEntity cr = SupportedEntities.Query("rsphere");
				EntityRenderSphere rsphere = stack.PHX.AutoCreateEntity("", cr) as EntityRenderSphere;
				rsphere.Startup();
				stack.PHX.FrontalAddEntity(rsphere);
				e = rsphere;
				rb = rsphere;
				stack.PushCreatedEntity(rsphere);
			}

			if (e != null)
			{
				e.SetPhysicsScale(new Vector3(radius.Radius * 2, radius.Radius * 2, radius.Radius * 2), new Vector3(1, 1, 1));
				e.SetRelativeMatrix(stack.Transform.Transform);
			}
			if (rb != null)
			{
				Color ambient = VRMLNode.ToColor(stack.Ambient);
				Color diffuse = VRMLNode.ToColor(stack.Diffuse);
				Color specular = VRMLNode.ToColor(stack.Specular);
				Color emissive = VRMLNode.ToColor(stack.Emissive);
				rb.SetMaterial(ambient, diffuse, specular, emissive, 0);
			}

			bool v = base.Execute(stack);

			stack.PopTransform();
			return v;
		}

		#endregion
	}

	#endregion

	#region NODE SHAPE ###################################################################

	class VRMLNodeSHAPE : VRMLNode
	{
		#region NODE

		public VRMLNodeSHAPE()
			: base()
		{
		}
		#endregion

		#region EXECUTE
		/// <summary>
		/// Sets the Shape flag for the subtree and restores the previous value after the transform
		/// pop, so nested shapes do not clear an outer one's flag.
		/// </summary>
		public override bool Execute(VRMLStack stack)
		{
			this.PreExecute(stack);
			bool oldshape = stack.Shape;
			stack.Shape = true;
			stack.PushTransform();
			bool v = base.Execute(stack);
			stack.PopTransform();
			stack.Shape = oldshape;
			return v;
		}

		#endregion

	}
	#endregion

	#region NODE CROSSSECTION ############################################################

	class VRMLNodeCROSSSECTION : VRMLNode
	{
		#region IGNORE #### PARSE

		/// <summary>
		/// Writes the node text to the console and accepts it; nothing is stored.
		/// </summary>
		public override bool Parse(VRMLNode nodeparent)
		{
			System.Console.WriteLine("TODO VRMLNodeCROSSSECTION *" + Text + "*");
			return true;
		}
		#endregion
	}

	#endregion

	#region NODE SPINE ###################################################################

	class VRMLNodeSPINE : VRMLNode
	{
		#region IGNORE #### PARSE

		/// <summary>
		/// Writes the node text to the console and accepts it; nothing is stored.
		/// </summary>
		public override bool Parse(VRMLNode nodeparent)
		{
			System.Console.WriteLine("TODO VRMLNodeSPINE *" + Text + "*");
			return true;
		}
		#endregion
	}

	#endregion

	#region NODE SKYCOLOR ################################################################

	class VRMLNodeSKYCOLOR : VRMLNode
	{
		#region IGNORE #### PARSE

		/// <summary>
		/// Writes the node text to the console and accepts it; nothing is stored.
		/// </summary>
		public override bool Parse(VRMLNode nodeparent)
		{
			System.Console.WriteLine("TODO skycolor *" + Text + "*");
			return true;
		}
		#endregion
	}

	#endregion

	#region NODE URL #####################################################################

	class VRMLNodeURL : VRMLNode
	{
		#region IGNORE #### PARSE

		/// <summary>
		/// Writes the node text to the console and accepts it; nothing is stored.
		/// </summary>
		public override bool Parse(VRMLNode nodeparent)
		{
			System.Console.WriteLine("TODO url *" + Text + "*");
			return true;
		}
		#endregion
	}

	#endregion

	#region NODE COLOR ###################################################################

	class VRMLNodeCOLOR : VRMLNode
	{
		/// <summary>
		/// RGBA colour, white and opaque until a one-line parse replaces its RGB.
		/// </summary>
		private Vector4 _Color;

		public VRMLNodeCOLOR()
			: base()
		{
			_Color = new Vector4(1, 1, 1, 1);
		}

		public Vector4 Color
		{
			get { return _Color; }
		}

		#region PARSE

		/// <summary>
		/// A one-line instruction copies three parsed floats into RGB and leaves alpha at 1. If
		/// reading the vector fails, the colour is unchanged. The multi-line form is only logged,
		/// and Parse accepts the node in every case.
		/// </summary>
		public override bool Parse(VRMLNode nodeparent)
		{
			if (this.OneLineInstruction)
			{
				Vector3 v = new Vector3(0, 0, 0);
				if (IGetVector3(ref v) == true)
				{
					_Color.X = v.X;
					_Color.Y = v.Y;
					_Color.Z = v.Z;
				}
			}
			else
			{
				System.Console.WriteLine("TODO color [] *" + Text + "*");
			}
			return true;
		}

		#endregion
	}

	#endregion


}
