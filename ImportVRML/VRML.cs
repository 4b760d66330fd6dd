/*
 * Loads a VRML text file, parses it into a tree of VRMLNode objects under one root node, and then
 * walks the root's children to create geometry in a PHX. DoImport reads the file and passes its
 * text to ImportFromString, which builds the root, resets the status progress display and runs
 * Parse; Parse then resets the root's read position for execution. Execute must follow a
 * successful import, because it reads _Nodes[0]. It gives each top-level child its own copy of a
 * VRMLStack, which carries the current transform, material colours, flags and created entities
 * down that subtree.
 */
using System;

using System.Collections;

using Belrivel.IHM;
using Belrivel.Entities;

using Microsoft.DirectX;

using System.IO;
using System.Windows.Forms;

using BelrivelPHX;

namespace ImportVRML
{
    /// <summary>
    /// Holds one transform state: a matrix and a separate scale vector, which start as identity and
    /// (1,1,1).
    /// </summary>
    class VRMLTransform
    {
        Matrix _Transform;
        Vector3 _Scale;
        public VRMLTransform()
        {
            _Transform = Matrix.Identity;
            _Scale = new Vector3(1.0f,1.0f,1.0f);
        }
        public Vector3 Scale
        {
            get
            {
                return _Scale;
            }
            set
            {
                _Scale = value;
            }
        }
        public Matrix Transform
        {
            get
            {
                return _Transform;
            }
            set
            {
                _Transform = value;
            }
        }
        /// <summary>
        /// Both fields are structs, so the copy is independent of this instance; PushTransform
        /// relies on that to save a snapshot that later edits cannot change.
        /// </summary>
        public VRMLTransform Copy()
        {
            VRMLTransform t = new VRMLTransform();
            t._Transform = _Transform;
            t._Scale = _Scale;
            return t;
        }

    }
    /// <summary>
    /// Execution state handed down a node subtree: the current transform with a list of saved
    /// transforms used as a stack, the target PHX, flags set by nodes, the current material colours
    /// and the entities created so far.
    /// </summary>
    class VRMLStack
    {
        ArrayList _TransformsStacks;
        ArrayList _CreatedEntities;

        VRMLTransform _Transform;

        PHX _phx;

        bool _Solid;

        bool _Shape;
        bool _BoundingObject;
        bool _Geometry;




        Vector4 _Diffuse;
        Vector4 _Ambient;
        Vector4 _Specular;
        Vector4 _Emissive;
        /// <summary>
        /// Defaults are an opaque mid-grey diffuse, an opaque black ambient, and zero specular and
        /// emissive.
        /// </summary>
        public VRMLStack()
        {
            _Transform = new VRMLTransform();
            _Solid = false;
            _BoundingObject = false;
            _Shape = false;
            _Geometry = false;

            _Diffuse = new Vector4(0.5f,0.5f,0.5f,1.0f);
            _Ambient = new Vector4(0.0f,0.0f,0.0f,1);
            _Specular = new Vector4(0, 0, 0, 0);
            _Emissive = new Vector4(0, 0, 0, 0);

            _TransformsStacks = new ArrayList();
            _CreatedEntities = new ArrayList();
        }
        /// <summary>
        /// Saves a copy of the current transform and leaves the current one in place, so a node can
        /// change it and restore it later with PopTransform.
        /// </summary>
        public void PushTransform()
        {
            VRMLTransform t = _Transform.Copy();
            _TransformsStacks.Add(t);
        }
        /// <summary>
        /// Restores the last pushed transform. With nothing pushed it falls back to identity with
        /// unit scale instead of failing.
        /// </summary>
        public void PopTransform()
        {
            if(_TransformsStacks.Count != 0) {
                _Transform = (VRMLTransform)_TransformsStacks[_TransformsStacks.Count - 1];
                _TransformsStacks.RemoveAt(_TransformsStacks.Count - 1);
            }
            else {
                _Transform = new VRMLTransform();
            }
        }
        public void PushCreatedEntity(Entity e)
        {
            _CreatedEntities.Add(e);
        }
        public ArrayList CreatedEntities
        {
            get
            {
                return _CreatedEntities;
            }
        }
        public Vector4 Diffuse
        {
            get
            {
                return _Diffuse;
            }
            set
            {
                _Diffuse = value;
            }
        }
        public Vector4 Ambient
        {
            get
            {
                return _Ambient;
            }
            set
            {
                _Ambient = value;
            }
        }
        public Vector4 Specular
        {
            get
            {
                return _Specular;
            }
            set
            {
                _Specular = value;
            }
        }
        public Vector4 Emissive
        {
            get
            {
                return _Emissive;
            }
            set
            {
                _Emissive = value;
            }
        }
        public PHX PHX
        {
            get
            {
                return _phx;
            }
            set
            {
                _phx = value;
            }
        }

        public bool Solid
        {
            get
            {
                return _Solid;
            }
            set
            {
                _Solid = value;
            }
        }
        public bool Shape
        {
            get
            {
                return _Shape;
            }
            set
            {
                _Shape = value;
            }
        }
        public bool BoundingObject
        {
            get
            {
                return _BoundingObject;
            }
            set
            {
                _BoundingObject = value;
            }
        }
        public bool Geometry
        {
            get
            {
                return _Geometry;
            }
            set
            {
                _Geometry = value;
            }
        }
        public VRMLTransform Transform
        {
            get
            {
                return _Transform;
            }
            set
            {
                _Transform = value;
            }
        }

        /// <summary>
        /// Saved and current transforms are deep-copied and the colours are copied by value, while
        /// the PHX and the entity objects are shared. The copy gets its own entity list, so its
        /// later pushes, pops and newly created entities do not reach the original.
        /// </summary>
        public virtual VRMLStack Copy()
        {
            VRMLStack s = new VRMLStack();
            s.Transform = _Transform.Copy();
            s.PHX = PHX;
            s.Solid = Solid;
            s.Shape = Shape;
            s.BoundingObject = BoundingObject;
            s.Geometry = Geometry;
            s.Diffuse = Diffuse;
            s.Ambient = Ambient;
            s.Specular = Specular;
            s.Emissive = Emissive;
            for(int i = 0; i < _TransformsStacks.Count; i++) {
                s._TransformsStacks.Add(((VRMLTransform)_TransformsStacks[i]).Copy());
            }
            for(int i = 0; i < _CreatedEntities.Count; i++) {
                s._CreatedEntities.Add(_CreatedEntities[i]);
            }
            return s;
        }
    }
    public class VRML
    {
      ArrayList _Nodes;
      string _FilePath;

      public VRML(string FilePath)
      {
          _Nodes = new ArrayList();
          _FilePath = FilePath;
      }

      /// <summary>
      /// Reads the whole file at once. An empty file returns false without parsing, and errors from
      /// opening or reading the file are not caught here.
      /// </summary>
      public bool DoImport()
      {
          bool bReturn = false;
          
          using(StreamReader s = File.OpenText(_FilePath)) {
              string str = s.ReadToEnd();
              if(str.Length != 0) {
                  bReturn = ImportFromString(str);
              }
          }

          return bReturn;
      }

      bool ImportFromString(string Text)
      {
          bool bReturn = false;
          // Clearing _Nodes first makes a repeated import start over; after this it holds only the
          // root added below.
          _Nodes.Clear ();
          // The root wraps the whole file text and starts reading at index 0. Its Text setter
          // trims the surrounding blanks and line breaks.
          VRMLNode n = new VRMLNode();
          n.Function = "marilouscene";
          n.Text = Text;
          n.Index = 0;

          // Resets the status progress display to 0 on a 0–100 scale and shows the import message
          // before parsing starts.
          Command cm = Commands.Connect(null, "status_progress", "");
          cm.SetProgressRange(null, 0, 100);
          cm.SetProgressPos(null, 0);
          cm.SetText(null, "Importing file ...");

          _Nodes.Add(n);
          bReturn = Parse(n);
          return bReturn;
      }
      bool Parse(VRMLNode nodecurrent)
      {
          bool bReturn = false;
          
          // Parsing recurses through the whole text from the root. A false result, for example
          // from a block that is never closed, skips the preparation step.
          bReturn = nodecurrent.Parse(null);
          if(bReturn) {
              // _Nodes holds only the root, so this resets the root's read position to 0 for
              // execution.
              foreach(VRMLNode nprep in _Nodes) {
                  nprep.PrepareForExecute();
              }
          }
          return bReturn;
      }
      /// <summary>
      /// Must run after DoImport has succeeded, because with no import _Nodes is empty and reading
      /// _Nodes[0] throws. Returns true whenever it completes.
      /// </summary>
      public bool Execute(PHX phx)
      {
          bool bReturn = true;

          // Base state for every top-level node. Each node receives a Copy, so transform, colour
          // or flag changes made in one subtree do not leak into its siblings.
          VRMLStack s = new VRMLStack();
          s.PHX = phx;


          // Undo stays locked while geometry is created and is unlocked at the end, even when a
          // node throws.
          phx.UndoLock();
          try {
              Command cm = Commands.Connect(null, "status_progress", "");
              cm.SetProgressRange(null, 0, 100);
              cm.SetProgressPos(null, 0);
              cm.SetText(null, "Creating geoms ");

              ArrayList childs = (_Nodes[0] as VRMLNode).Nodes;
              if(childs.Count != 0) {
                  // Progress advances evenly per top-level child. With 4 children it goes to 25,
                  // 50, 75 and 100, truncated to int.
                  float deltaprogress = 100.0f / childs.Count;
                  float currentprogress = 0.0f;
                  foreach(VRMLNode n in childs) {
                      currentprogress += deltaprogress;
                      cm.SetProgressPos(null, (int)currentprogress);
                      if(n.Executable) {
                          // Clearing Parent makes each top-level node its own root for
                          // GetNodeMaster during execution.
                          n.Parent = null;
                          n.Execute(s.Copy());
                      }
                  }
              }

          
              // Sets the progress back to 0 once all nodes are done.
              cm.SetProgressPos(null, 0);
          }
          finally {
              phx.UndoUnlock();
          }
          
          return bReturn;
      }
    }

}
