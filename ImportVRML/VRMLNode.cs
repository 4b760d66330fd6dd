/*
 * Turns VRML text into a tree of nodes and then runs that tree. Each node keeps its own Text and a
 * read position _index into it. Parse walks that text: it reads a header with GetNodeInfos,
 * creates a child through VRMLNodes.FromFunction, and gives the child the rest of the line, the
 * inside of a bracketed block or the text of a referenced DEF node, which the child then parses
 * recursively. The IGet helpers read words, numbers and vectors from Text at _index, which
 * PrepareForExecute resets to 0. Execute runs PreExecute, then the executable children with the
 * same stack, then PostExecute.
 */
using System;
using System.Collections.Generic;

using System.Collections;

using Microsoft.DirectX;

namespace ImportVRML
{
    /// <summary>
    /// Its virtual members are the points a derived node can change: Parse, Execute, PreExecute,
    /// PostExecute, PrepareForExecute, IsLocalInstruction and the flag properties. The base
    /// versions parse children generically and execute them in order.
    /// </summary>
    class VRMLNode
    {
        string _DefinedName;
        string _Function;
        string _FunctionSubType;
        VRMLNode _Parent;
        string _Text;
        /// <summary>
        /// Read position inside _Text, shared by Parse and the IGet helpers. It moves forward,
        /// except for the rewind in Parse's error recovery and the reset in PrepareForExecute.
        /// </summary>
        int _index;

        ArrayList _Nodes;
        bool _IgnoreParse;

        bool _Executable;
        bool _GenericNode;

        protected bool _OneLineInstruction;

        bool _BoundingObject;
        bool _Geometry;

        /// <summary>
        /// Set once the pre or post step has run, so each step happens at most once per node even
        /// if Execute is called again.
        /// </summary>
        bool _Preexecuted;
        bool _Postexecuted;
        public VRMLNode()
        {
            _DefinedName = "";
            _Function = "";
            _FunctionSubType = "";
            _Text = "";
            _Parent = null;
            _index = 0;
            _Executable = true;
            _IgnoreParse = false;
            _GenericNode = true;
            _OneLineInstruction = false;

            _Nodes = new ArrayList();

            _BoundingObject = false;
            _Geometry = false;

            _Preexecuted = false;
            _Postexecuted = false;
        }
        public void ForceOneLineInstruction(bool bOneLine)
        {
            _OneLineInstruction = bOneLine;
        }
        public ArrayList Nodes
        {
            get
            {
                return _Nodes;
            }
        }

        /// <summary>
        /// Returns the last direct child that is a T, or a new T when there is none. The result is
        /// never null, but a newly created T is not added to Nodes.
        /// </summary>
        public T GetChildNode<T>(bool Recurse) where T : class,new()
        {
            T theret = null;

            foreach(VRMLNode n in _Nodes) {
                if(n is T) {
                    theret = n as T;
                }
            }

            if(theret == null) {
                theret = new T();
            }

            return theret;

        }
        
        /// <summary>
        /// Resets the read position so the IGet helpers start again from the beginning of Text
        /// after Parse has consumed it.
        /// </summary>
        public virtual void PrepareForExecute()
        {
            _index = 0;
        }
        /// <summary>
        /// A node returns true for a function name that is a one-line instruction inside it;
        /// GetNodeInfos and Parse then give that child the rest of its line as Text instead of a
        /// block. The base version never returns true.
        /// </summary>
        public virtual bool IsLocalInstruction(string function)
        {
            return false;
        }
        public string DefinedName
        {
            get
            {
                return _DefinedName;
            }
            set
            {
                // Names, functions and subtypes are stored in lower case, so DEF/USE lookups in
                // GetNodeText and comparisons with lower-case literals ignore case.
                _DefinedName = value.ToLower();
            }
        }

        public string Function
        {
            get
            {
                return _Function;
            }
            set
            {
                _Function = value.ToLower();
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
        public string FunctionSubType
        {
            get
            {
                return _FunctionSubType;
            }
            set
            {
                _FunctionSubType = value.ToLower();
            }
        }
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                // Trims spaces, tabs, CR and LF at both ends: "  box 1\r\n" becomes "box 1". An
                // all-blank value becomes "" because posend ends up below pos.
                int pos = 0;
                while(pos < value.Length && (value[pos] == ' ' || value[pos] == '\t' || value[pos] == '\n' || value[pos] == '\r')) {
                    pos++;
                }
                int posend = value.Length - 1;
                while(posend >= 0 && (value[posend] == ' ' || value[posend] == '\t' || value[posend] == '\n' || value[posend] == '\r')) {
                    posend--;
                }
                if(posend - pos + 1 > 0) {
                    _Text = value.Substring(pos, posend - pos + 1);
                }
                else {
                    _Text = "";
                }


            }
        }
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }
        virtual public bool Executable
        {
            get
            {
                return _Executable;
            }
            set
            {
                _Executable = value;
            }
        }
        virtual public bool GenericNode
        {
            get
            {
                return _GenericNode;
            }
            set
            {
                _GenericNode = value;
            }
        }
        virtual public bool IgnoreParse
        {
            get
            {
                return _IgnoreParse;
            }
            set
            {
                _IgnoreParse = value;
            }
        }
        virtual public bool OneLineInstruction
        {
            get
            {
                return _OneLineInstruction;
            }
            set
            {
                _OneLineInstruction = value;
            }
        }
        public VRMLNode Parent
        {
            get
            {
                return _Parent;
            }
            set
            {
                _Parent = value;
            }
        }

        public Vector3 DOReverse(Vector3 v)
        {
            Vector3 r = v;
            return r;
        }
        public Vector3 DOReverse(float f1, float f2, float f3)
        {
            Vector3 r = DOReverse(new Vector3(f1, f2, f3));
            return r;
        }
        /// <summary>
        /// Only the translation row (M41..M43) passes through the vector overload, which returns
        /// its input as given; rotation and scale stay untouched.
        /// </summary>
        public Matrix DOReverse(Matrix m)
        {
            Vector3 pos = new Vector3(m.M41, m.M42, m.M43);
            pos = DOReverse(pos);

            Matrix mreturn = m;
            mreturn.M41 = pos.X;
            mreturn.M42 = pos.Y;
            mreturn.M43 = pos.Z;

            return mreturn;
        }

        /// <summary>
        /// Replaces CR, LF, ';' and ',' with spaces so that separated lists can be read word by
        /// word: "1,2;3" becomes "1 2 3". The length stays the same, so positions remain valid.
        /// </summary>
        protected string Unify(string source)
        {
            char[] charray = source.ToCharArray();
            for(int i = 0; i < charray.Length; i++) {
                char c = charray[i];
                if(c == '\n' || c == '\r' || c == ';' || c == ',') {
                    charray[i] = ' ';
                }
            }
            return new string(charray);

        }

        /// <summary>
        /// Skips spaces, tabs, CR and LF from i and returns the first other position, or
        /// Text.Length.
        /// </summary>
        protected int INext(int i)
        {
            for(int l = _Text.Length; i < l && (IIsBlank(i) || _Text[i] == '\n' || _Text[i] == '\r'); i++) ;
            return i;
        }
        /// <summary>
        /// Like INext, but stops at a line break, so callers stay on the current line.
        /// </summary>
        int INextInLine(int i)
        {
            for(int l = _Text.Length; i < l && IIsBlank(i); i++) ;
            return i;
        }
        protected bool IIsBlank(int i)
        {
            if(i < _Text.Length) {
                if(_Text[i] == ' ' || _Text[i] == '\t') {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Moves from i past the current run of non-blank characters, in which line breaks count as
        /// non-blank, then past any whitespace, landing on the next word.
        /// </summary>
        protected int INextWord(int i)
        {
            for(int l = _Text.Length; i < l && !IIsBlank(i); i++) ;
            i = INext(i);
            return i;
        }

        /// <summary>
        /// Reads one number at _index. It skips blanks, takes the characters up to the next space,
        /// passes them through Tools.DecimalsToLocalFormatProvider and parses the result, then
        /// moves _index to the next blank. With Text "0.5 1" and _index 0 it gives f = 0.5 and
        /// _index 3. On failure it returns false, f is untouched and _index stays at the start of
        /// the word.
        /// </summary>
        protected bool IGetFloat(ref float f)
        {
            bool ret = false;

            int l = _Text.Length;
            if(l != 0) {
                while(IIsBlank(_index)) {
                    _index++;
                }
                string word = "";

                if(_index < l) {
                    try {
                        int pos = _Text.IndexOf(' ', Index);
                        if(pos > 0) {
                            word = _Text.Substring(Index, pos - Index);
                        }
                        else {
                            word = _Text.Substring(Index);
                        }
                        f = float.Parse(Belrivel.Static.Tools.DecimalsToLocalFormatProvider(word));
                        while(_index < l && !IIsBlank(_index)) {
                            _index++;
                        }
                        ret = true;

                    }
                    catch(Exception) {
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Same steps as IGetFloat for an integer, without the separator conversion: "12 7" gives
        /// 12 and leaves _index on the space at 2.
        /// </summary>
        protected bool IGetInt(ref int theint)
        {
            bool ret = false;

            int l = _Text.Length;
            if(l != 0) {
                while(IIsBlank(_index)) {
                    _index++;
                }
                string word = "";

                if(_index < l) {
                    try {
                        int pos = _Text.IndexOf(' ', Index);
                        if(pos > 0) {
                            word = _Text.Substring(Index, pos - Index);
                        }
                        else {
                            word = _Text.Substring(Index);
                        }
                        theint = int.Parse(word);
                        while(_index < l && !IIsBlank(_index)) {
                            _index++;
                        }
                        ret = true;

                    }
                    catch(Exception) {
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads three floats and needs at least five characters left after the blanks, the
        /// shortest input being "1 2 3". If the second or third read fails, v is unchanged, but
        /// _index has already moved past the numbers that were read.
        /// </summary>
        protected bool IGetVector3(ref Vector3 v)
        {
            bool bReturn = false;
            int l = _Text.Length;
            while(_index < l - 1 && IIsBlank(_index)) {
                _index++;
            }
            if(_index < l - 4) {
                float x = 0;
                float y = 0;
                float z = 0;
                if(IGetFloat(ref x)) {
                    if(IGetFloat(ref y)) {
                        if(IGetFloat(ref z)) {
                            v.X = x;
                            v.Y = y;
                            v.Z = z;
                            bReturn = true;
                        }
                    }
                }
            }
            return bReturn;
        }
        /// <summary>
        /// Same as IGetVector3 for four floats, needing at least seven characters left, as in "1 2
        /// 3 4".
        /// </summary>
        protected bool IGetVector4(ref Vector4 v)
        {
            bool bReturn = false;
            int l = _Text.Length;
            while(_index < l - 1 && IIsBlank(_index)) {
                _index++;
            }
            if(_index < l - 6) {
                float x = 0;
                float y = 0;
                float z = 0;
                float w = 0;
                if(IGetFloat(ref x)) {
                    if(IGetFloat(ref y)) {
                        if(IGetFloat(ref z)) {
                            if(IGetFloat(ref w)) {
                                v.X = x;
                                v.Y = y;
                                v.Z = z;
                                v.W = w;
                                bReturn = true;
                            }
                        }
                    }
                }


            }
            return bReturn;

        }
        /// <summary>
        /// Returns the characters from i up to the first blank, line break, '{' or '['.
        /// "Transform{" gives "Transform", and a position on '{' gives "", which is how
        /// GetNodeInfos detects the end of a header.
        /// </summary>
        protected string IGetWord(int i)
        {
            string w = "";
            int l = _Text.Length;
            int istart = i;
            for(; i < l && !IIsBlank(i) && _Text[i] != '\n' && _Text[i] != '\r' && _Text[i] != '{' && _Text[i] != '['; i++) ;
            if(i < l) {
                w = _Text.Substring(istart, i - istart);
            }
            else {
                w = _Text.Substring(istart, _Text.Length - istart);
            }
            return w;
        }
        /// <summary>
        /// Returns the index of the last character of the line break at or after i: the '\n' of
        /// "\r\n", the '\r' of "\n\r", or a lone '\n'. A '\n' or '\r' at the final character
        /// returns one past it, and with no break the result is Text.Length. A lone '\r' before the
        /// end does not end the line.
        /// </summary>
        int INextLine(int i)
        {
            for(int l = _Text.Length; i < l; i++) {
                if(i < l - 1) {
                    if((_Text[i] == '\n' && _Text[i + 1] == '\r') || (_Text[i + 1] == '\n' && _Text[i] == '\r')) {
                        i++;
                        break;
                    }
                    else if(_Text[i] == '\n') {
                        break;
                    }
                }
                else if(_Text[i] == '\n' || _Text[i] == '\r') {
                    i++;
                    break;
                }
            }
            return i;
        }

        /// <summary>
        /// Returns Text from _index to that break position and moves _index there. For "radius
        /// 2\r\nheight 3" at 0 it returns "radius 2\r" and leaves _index on '\n', which the next
        /// INext skips; the Text setter removes the trailing '\r' when the line is stored.
        /// </summary>
        protected string IGetLine()
        {
            string t = "";
            int i = _index;
            _index = INextLine(_index);
            t = _Text.Substring(i, _index - i);
            return t;

        }

        /// <summary>
        /// The match ignores case only if w is already lower case, because only the text side is
        /// lowered.
        /// </summary>
        bool IIsKeyword(int i, string w)
        {
            bool bReturn = false;
            if(_Text.Length - i >= w.Length && _Text.Substring(i, w.Length).ToLower() == w) {
                bReturn = true;
            }
            return bReturn;
        }



        /// <summary>
        /// Takes the text at i, which must start with '{' or '['; returns the content between it
        /// and the matching closer, and sets theindex just past that closer. The two bracket kinds
        /// share one depth counter, so "{ ] " also closes. Empty blocks return "" too; an unclosed
        /// block returns "" and leaves theindex unchanged.
        /// </summary>
        string IGetBlock(int i, ref int theindex)
        {
            string bloc = "";


            char cc = '\0';

            int istart = i;
            int l = _Text.Length;
            cc = _Text[i];

            if(cc == '{' || cc == '[') {
                int defi = 1;
                int cm = _Text.Length;
                i++;
                for(; i < cm && defi != 0; i++) {
                    switch(_Text[i]) {
                        case '{': defi++; break;
                        case '}': defi--; break;

                        case ']': defi--; break;
                        case '[': defi++; break;

                        case '\\':
                        case '|':
                            break;

                    }
                }
                if(defi == 0) {
                    // Worked examples: "{ab}" at istart 0 ends the loop with i = 4, one past '}',
                    // giving length 4-0-2 = 2 and the block "ab". "{}" gives i = 2 and length 0,
                    // so the block is "".
                    if(i - istart - 2 <= 0) {
                        bloc = "";
                    }
                    else {
                        bloc = _Text.Substring(istart + 1, i - istart - 2);
                    }
                    theindex = i;
                }

            }
            return bloc;

        }

    /// <summary>
    /// Reads one header from _index, word by word along the current line, until IGetWord returns ""
    /// at a line break, '{' or '['. "geometry" and "boundingobject" only set flags, and "def" or
    /// "use" takes the next word as the defined or used name. The first other word is the function
    /// and any later words are the subtype. Words are lower-cased: "DEF Box1 Box {" gives
    /// definedname "box1" and function "box", and leaves _index on '{'. Returns false when no
    /// function can be derived.
    /// </summary>
    bool GetNodeInfos(VRMLNode ParentNode, ref string function, ref string definedname, ref string usename, ref string subfunction, ref bool bExecutable, ref bool bBoundingObject, ref bool bGeometry, ref VRMLNode n)
    {
        usename = "";
        function = "";
        definedname = "";
        subfunction = "";
        bExecutable = true;

        bBoundingObject = false;
        bGeometry = false;
        
        n = null;

        

            string s = IGetWord(_index).ToLower();
            bool beforedef = false;
            bool beforeuse = false;
            while(s.Length != 0) {
                if(s.ToLower() == "geometry") {
                    bGeometry = true;
                }
                else if(s.ToLower() == "boundingobject") {
                    bBoundingObject = true;
                }
                else if(s.ToLower() == "def") {
                    beforedef = true;
                }
                else if(s.ToLower() == "use") {
                    beforeuse = true;
                }
                else if(beforedef || beforeuse) {
                    if(beforedef) {
                        beforedef = false;
                        definedname = s;
                    }
                    else {
                        usename = s;
                        beforeuse = false;
                    }

                    
                }
                else if(function == "") {
                    function = s;


                    bool bislocal = false;
                    if(ParentNode.IsLocalInstruction(function)) {
                        bislocal = true;
                    }

                    // The node is created as soon as the function is known, so that its
                    // OneLineInstruction can decide how the rest of the header is read.
                    n = VRMLNodes.FromFunction(function, bislocal);



                    // For one-line nodes the header ends after the function word. If the next word
                    // is "use", the following word becomes the used name. _index is left at the
                    // start of that name, or of the next word, from where Parse takes the rest of
                    // the line.
                    if(n.OneLineInstruction || ParentNode.IsLocalInstruction(function)) {
                        n.ForceOneLineInstruction(true);
                        _index += s.Length;
                        _index = INextInLine(_index);
                        s = IGetWord(_index).ToLower();

                        if(s == "use") {
                            _index += 3; // use
                            _index = INextInLine(_index);
                            s = IGetWord(_index).ToLower();
                            usename = s;
                        }
                        return true;
                    }
                    else {
                        n.ForceOneLineInstruction(false);
                    }
                }
                else {
                    subfunction = s;
                }

                // Each word, whether flag, name or function, moves _index past its length and the
                // blanks after it, staying on the same line.
                _index += s.Length;
                _index = INextInLine(_index);
                s = IGetWord(_index).ToLower();
            }

            // With no function word, a flag names the node. When both flags appear,
            // "boundingobject" wins because it is assigned last.
            if(function == "") {
                if(bGeometry) {
                    function = "geometry";
                }
                if(bBoundingObject) {
                    function = "boundingobject";
                }
            }

            // A header with only DEF or USE becomes "define_pure" or "use_pure": "USE Wheel" gives
            // usename "wheel" and function "use_pure".
            if(function == "") {
                if(definedname != "") {
                    function = "define_pure";
                }
                else if(usename != "") {
                    function = "use_pure";
                }
            }

            return function != "";
        }




        /// <summary>
        /// Follows Parent links to the topmost node, where USE lookups start.
        /// </summary>
        VRMLNode GetNodeMaster()
        {
            if(Parent == null) {
                return this;
            }
            else {
                return Parent.GetNodeMaster();
            }
        }
        /// <summary>
        /// Searches depth-first, in child order, for the first node whose DefinedName matches, and
        /// returns its function and text as "function{text}", or "" when nothing matches. DEF wheel
        /// Cylinder { radius 1 } yields "cylinder{radius 1}". Only nodes already added to the tree
        /// are found, so a DEF must come before its USE in the text.
        /// </summary>
        string GetNodeText(VRMLNode caller, string nodename, ref bool IsBoundingObject)
        {
            string r = "";

            foreach(VRMLNode n in Nodes) {
                if(n.DefinedName == nodename) {
                    r = n.Function + "{" + n.Text + "}";
                    if(r == "") {
                        r = " ";
                    }
                    break;
                }
                else {
                    r = n.GetNodeText(caller, nodename, ref IsBoundingObject);
                    if(r != "") {
                        break;
                    }
                }
            }
            return r;
        }
        /// <summary>
        /// Because every child receives this same stack object, a flag that a child's PreExecute
        /// sets, such as Geometry, stays set for later siblings and for this node's PostExecute.
        /// Returns true in every case.
        /// </summary>
        public virtual bool Execute(VRMLStack stack)
        {
            bool bReturn = true;

            if(!_Preexecuted) {
                PreExecute(stack);
            }

            foreach(VRMLNode n in _Nodes) {
                if(n.Executable) {
                    n.Execute(stack);
                }
            }

            if(!_Postexecuted) {
                PostExecute(stack);
            }

            return bReturn;
        }

        /// <summary>
        /// Copies this node's BoundingObject and Geometry marks onto the stack; it only ever sets
        /// them to true.
        /// </summary>
        public virtual bool PreExecute(VRMLStack stack)
        {
            if(_Preexecuted == false) {
                _Preexecuted = true;

                if(BoundingObject) {
                    stack.BoundingObject = true;
                }
                if(Geometry) {
                    stack.Geometry = true;
                }
            }
            return true;
        }
        public virtual bool PostExecute(VRMLStack stack)
        {
            if(_Postexecuted == false) {
                _Postexecuted = true;


            }
            return true;
        }

        /// <summary>
        /// Reads this node's Text from _index, one instruction at a time, until the text ends, a
        /// child returns false, or a pass makes no progress. A '#' skips the rest of the line.
        /// Otherwise GetNodeInfos reads the header, and the child is created and added to Nodes.
        /// The child then gets the rest of the line for one-line nodes, the referenced DEF text for
        /// USE, or the inside of a '{' or '[' block, and parses it with this node as parent. In
        /// this base code a false result comes only from a block that is never closed.
        /// </summary>
        public virtual bool Parse(VRMLNode nodeparent)
        {
            bool bError = false;
            int i = 0;
            bool bContinue = true;
            int iindex = -1;
            int l = _Text.Length;
            // The _index != iindex test stops the loop after a pass that made no progress. For
            // example, a stray '{' makes IGetWord return "", so GetNodeInfos fails without moving
            // _index and parsing ends there.
            while(bContinue && _index != iindex && _index < l) {

                // Error recovery: rewinds to where the failed instruction began and skips the rest
                // of its line.
                if(bError) {
                    _index = i;
                    bError = false;
                    System.Console.WriteLine("Ingore instruction #1");
                    _index = INextLine(_index);
                }
                _index = INext(_index);
                iindex = _index;


                if(_index < l) {



                    if(_Text[_index] == '#') { // comments #
                        _index = INextLine(_index);
                    }
                    else {

                        string func = "";
                        string defined_name = "";
                        string subfunction = "";
                        string usename = "";

                        bool bExecutable = true;

                        bool bBoundingObject = false;
                        bool bGeometry = false;

                        VRMLNode n = null;




                        // Marks where this instruction starts, for the rewind in the error
                        // recovery.
                        i = _index;
                        if(GetNodeInfos(this, ref func, ref defined_name, ref usename, ref subfunction, ref bExecutable, ref bBoundingObject, ref bGeometry, ref n)) {

                            
                            bool bislocal = false;
                            if(IsLocalInstruction(func)) {
                                bislocal = true;
                            }

                            // GetNodeInfos creates the node only when it finds a function word;
                            // headers that become "define_pure", "use_pure" or a flag name get
                            // their node here.
                            if(n == null) {
                                n = VRMLNodes.FromFunction(func, bislocal);
                            }

                            n.Function = func;
                            n.FunctionSubType = subfunction;
                            n.DefinedName = defined_name;
                            n.Executable = bExecutable;
                            n.Parent = this;
                            
                            n.BoundingObject = bBoundingObject;
                            n.Geometry = bGeometry;

                            Nodes.Add(n);


                            // One-line node: the rest of the current line becomes the child's
                            // Text. If a USE name was read, the referenced DEF is looked up from
                            // the root instead, and its "function{text}" becomes the child's Text.
                            if(n.OneLineInstruction || IsLocalInstruction(func)) {
                                _index = INextInLine(_index);
                                n.ForceOneLineInstruction(true);
                                string oneline = IGetLine();
                                if(usename == "") {
                                    n.Text = oneline;
                                }
                                else {
                                    bool IsBO = false;
                                    oneline = GetNodeMaster().GetNodeText(n, usename, ref IsBO);
                                    n.Text = oneline;
                                    if(IsBO) {
                                        n.BoundingObject = true;
                                    }

                                }
                                // With IgnoreParse set, a child keeps its Text unparsed.
                                if(!n.IgnoreParse) {
                                    bContinue = n.Parse(this);
                                }

                            }
                            else {
                                // Moves to the first non-blank character after the header,
                                // possibly on a later line, where the block should open.
                                _index = INext(_index);
                                n.ForceOneLineInstruction(false);
                                // With a USE name the child receives the referenced
                                // "function{text}", so parsing it creates a copy of the referenced
                                // node as the child's own child. An unknown name gives empty text
                                // and no children.
                                if(usename != "") {
                                    bool IsBO = false;
                                    string def = GetNodeMaster().GetNodeText(n, usename, ref IsBO);
                                    n.Text = def;
                                    if(IsBO) {
                                        n.BoundingObject = true;
                                    }

                                    if(!n.IgnoreParse) {
                                        bContinue = n.Parse(this);
                                    }

                                }
                                else if(_index < l) {
                                    if(_Text[_index] == '[' || _Text[_index] == '{') {
                                        int blockstart = _index;
                                        string block = IGetBlock(_index, ref _index);
                                        // IGetBlock leaves _index unchanged only when the block is
                                        // never closed. That stops this parse and, through the
                                        // returned false, every parent parse.
                                        if(_index == blockstart) {
                                            System.Console.WriteLine("Node " + func + " (" + defined_name + ") " + subfunction + " : block startup marker found but the end");
                                            bContinue = false;
                                        }
                                        else {
                                            n.Text = block;
                                        }
                                        if(bContinue && !n.IgnoreParse) {
                                            bContinue = n.Parse(this);
                                        }


                                    }
                                    else {
                                        // No block follows a header that needs one. The child
                                        // already added stays in Nodes, and the error flag makes
                                        // the next pass rewind and skip this line.
                                        System.Console.WriteLine("Node " + func + " (" + defined_name + ") " + subfunction + " : unable to find block markers");
                                        bError = true;
                                    }
                                }
                                else {
                                    // The header reached the end of the text with no block after
                                    // it, so the just-added child is removed; the loop then ends
                                    // because _index has reached the end.
                                    if(n != null) {
                                        if(Nodes.Contains(n)) {
                                            Nodes.Remove(n);
                                        }
                                    }
                                    bContinue = true;

                                }
                            }

                        }
                        else {
                            System.Console.WriteLine("unable to get node infos");

                        }



                    }
                }



            }
            return bContinue;
        }


        /// <summary>
        /// Maps channels in the range 0..1 to 0..255 by truncation, with W as alpha: (0.5, 0.5,
        /// 0.5, 1) gives ARGB 255, 127, 127, 127. Values outside 0..1 make FromArgb throw.
        /// </summary>
        public static System.Drawing.Color ToColor(Vector4 v)
        {
            System.Drawing.Color c = System.Drawing.Color.FromArgb(
                ((int)(v.W * 255)), ((int)(v.X * 255)), ((int)(v.Y * 255)), ((int)(v.Z * 255)));

            return c;
        }
    }
}
