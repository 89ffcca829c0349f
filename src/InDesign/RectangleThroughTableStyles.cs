/*
 * Declares managed views of an automation server's document objects: rectangles, sections,
 * spreads, stories, stroke styles, swatches and tables, plus the collections that hold them. Every
 * interface is imported and dispatch-only. Casting a runtime-callable wrapper to one of these
 * types queries the server for the interface's GUID, and each member call is sent through
 * IDispatch using that member's DispId. Collections expose Count with an indexer, or an Add
 * factory, and return items as plain objects that callers cast to the element interface, for
 * example a Stories entry to Story. Nothing here holds state; each read or write is a round trip
 * to the server.
 */
namespace InDesign {
    /// <summary>
    /// A single page item whose position, fill and stroke are reached through properties typed
    /// object, which travel as VARIANTs. Callers get one from Rectangles.Add or by casting an item
    /// taken from another collection.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("7761757A-D3DE-11D1-AAA6-00C04FA349C7")]
    [global::System.Reflection.DefaultMemberAttribute("Name")]
    public interface Rectangle {
        /// <summary>
        /// Both arguments are optional VARIANTs, so a caller can supply only one of them by name,
        /// as in Move(By: offset). The compiler fills the omitted one with Type.Missing, so the
        /// server sees it as absent rather than as a null value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1836021349)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void Move(
                    [global::System.Runtime.InteropServices.InAttribute()]
                    [global::System.Runtime.InteropServices.OptionalAttribute()]
                    [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object To, 
                    [global::System.Runtime.InteropServices.InAttribute()]
                    [global::System.Runtime.InteropServices.OptionalAttribute()]
                    [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object By);
        
        /// <summary>
        /// Read-only and marshaled as an interface, so the getter hands back a live wrapper;
        /// changes made through that wrapper act on this rectangle's settings on the server, not on
        /// a copy.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1954051954)]
        TextWrapPreference TextWrapPreferences {
            [global::System.Runtime.InteropServices.DispIdAttribute(1954051954)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The enum has no MarshalAs, so it crosses as its underlying integer. A value cast from an
        /// integer the server doesn't recognise is not caught on the managed side; any failure
        /// surfaces from the dispatch call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1668183156)]
        idContentType ContentType {
            // The getter and setter repeat the property's DispId, so a read is dispatched as a
            // property get and a write as a property put on the same member; changing one number
            // without the other would send them to different members.
            [global::System.Runtime.InteropServices.DispIdAttribute(1668183156)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1668183156)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Typed object and marshaled as a VARIANT both ways, so the server decides what shape the
        /// value has. Callers must check the runtime type of what the getter returns before
        /// indexing into it, and a value of the wrong shape passed to the setter fails only inside
        /// the server call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1734504036)]
        object GeometricBounds {
            [global::System.Runtime.InteropServices.DispIdAttribute(1734504036)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1734504036)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// The color travels as a VARIANT, so a write can carry whatever the server accepts for a
        /// color, such as an item taken from Swatches. A read returns an object whose concrete type
        /// must be checked before casting.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1718379372)]
        object FillColor {
            [global::System.Runtime.InteropServices.DispIdAttribute(1718379372)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1718379372)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// VARIANT-typed like the other stroke members, so a number such as 2 or 2.5 passes
        /// unchanged. Any unit conversion or range check happens on the server.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1819178868)]
        object StrokeWeight {
            [global::System.Runtime.InteropServices.DispIdAttribute(1819178868)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1819178868)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Declared as a VARIANT rather than as StrokeStyle. A write may therefore carry either a
        /// StrokeStyle item taken from StrokeStyles or another value the server accepts, and a read
        /// needs a type check.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1937011833)]
        object StrokeType {
            [global::System.Runtime.InteropServices.DispIdAttribute(1937011833)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1937011833)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Paired with FillColor. Each color is a separate dispatch member, so setting one never
        /// touches the other.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1819173740)]
        object StrokeColor {
            [global::System.Runtime.InteropServices.DispIdAttribute(1819173740)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1819173740)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
    }
    
    /// <summary>
    /// Collection of rectangles. Inheriting IEnumerable lets foreach walk it; COM interop routes
    /// GetEnumerator to the server's enumerator, and each item arrives as an object to be cast to
    /// Rectangle.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("7761757B-D3DE-11D1-AAA6-00C04FA349C7")]
    [global::System.Reflection.DefaultMemberAttribute("Item")]
    public interface Rectangles : System.Collections.IEnumerable {
        /// <summary>
        /// Creates a rectangle on the server and returns it already typed as Rectangle, unlike the
        /// indexers elsewhere that return plain objects. Layer and Reference are optional VARIANTs
        /// that become Type.Missing when left out, while At defaults to
        /// idLocationOptions.idUnknown, so Add() with no arguments still sends a concrete At value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1668441452)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rectangle Add(
                    [global::System.Runtime.InteropServices.InAttribute()]
                    [global::System.Runtime.InteropServices.OptionalAttribute()]
                    [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object Layer, 
                    [global::System.Runtime.InteropServices.InAttribute()]
                    [global::System.Runtime.InteropServices.OptionalAttribute()]
                    [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(idLocationOptions.idUnknown)]
                     idLocationOptions At, 
                    [global::System.Runtime.InteropServices.InAttribute()]
                    [global::System.Runtime.InteropServices.OptionalAttribute()]
                    [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object Reference);
    }
    
    /// <summary>
    /// Holds scripting-wide settings rather than document content. It has no collection or factory
    /// here, so callers get it from another object and cast it.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("3C5D982B-F5F2-40D7-AC27-991D1A532E04")]
    public interface ScriptPreference {
        /// <summary>
        /// Read and write dispatch to the same DispId. Code that sets this before a batch of calls
        /// and restores the old value afterwards must read the old value first, because nothing
        /// here remembers it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1430864227)]
        idUserInteractionLevels UserInteractionLevel {
            [global::System.Runtime.InteropServices.DispIdAttribute(1430864227)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1430864227)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }
    }
    
    /// <summary>
    /// A section of pages, with numbering start, prefix and first page exposed as read/write
    /// properties. Objects come from Sections.Add.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("EE96406F-06C6-11D2-AAC9-00C04FA349C7")]
    [global::System.Reflection.DefaultMemberAttribute("Name")]
    public interface Section {
        /// <summary>
        /// Crosses as a COM VARIANT_BOOL through dispatch. Its effect on PageNumberStart is decided
        /// by the server; nothing on this side ties the two values together.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1399735156)]
        bool ContinueNumbering {
            [global::System.Runtime.InteropServices.DispIdAttribute(1399735156)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1399735156)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// A plain int with no MarshalAs, so it is sent as a 32-bit integer. Range limits such as
        /// rejecting zero or negative starts are applied only by the server, as a failed dispatch
        /// call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1399738478)]
        int PageNumberStart {
            [global::System.Runtime.InteropServices.DispIdAttribute(1399738478)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1399738478)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Typed as Page and marshaled as an interface both ways. The setter therefore needs a live
        /// Page wrapper from the same server, and the getter returns a new wrapper each time;
        /// comparing two reads with == compares wrappers, not pages.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1399738471)]
        Page PageStart {
            [global::System.Runtime.InteropServices.DispIdAttribute(1399738471)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1399738471)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Marshaled as a BSTR both ways. A managed null and an empty string are different values
        /// to the marshaler, so code that clears the prefix should choose one deliberately.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1936746104)]
        string SectionPrefix {
            [global::System.Runtime.InteropServices.DispIdAttribute(1936746104)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1936746104)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
    }
    
    /// <summary>
    /// Collection of sections, enumerable through foreach like the other collections. Only Add is
    /// declared on it.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("EE964070-06C6-11D2-AAC9-00C04FA349C7")]
    [global::System.Reflection.DefaultMemberAttribute("Item")]
    public interface Sections : System.Collections.IEnumerable {
        /// <summary>
        /// Shares the same DispId as Rectangles.Add; dispatch ids are looked up per object, so
        /// equal numbers on different interfaces do not clash. The single optional Reference
        /// argument becomes Type.Missing when omitted, and the new section comes back already typed
        /// as Section.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1668441452)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        Section Add(
                    [global::System.Runtime.InteropServices.InAttribute()]
                    [global::System.Runtime.InteropServices.OptionalAttribute()]
                    [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object Reference);
    }
    
    /// <summary>
    /// A spread, exposing its items through two collections: AllPageItems and PageItems.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("2407F2DA-4E36-11D1-8047-0060B03C02E4")]
    [global::System.Reflection.DefaultMemberAttribute("Name")]
    public interface Spread {
        /// <summary>
        /// Returns an Objects collection rather than PageItems. Code that iterates it should cast
        /// each element by checking its runtime type instead of assuming one element interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1632659305)]
        Objects AllPageItems {
            [global::System.Runtime.InteropServices.DispIdAttribute(1632659305)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The property and its type share the name PageItems. That is legal in C#, but inside code
        /// that refers to both, the type may need a namespace prefix to avoid ambiguity.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1885959283)]
        PageItems PageItems {
            [global::System.Runtime.InteropServices.DispIdAttribute(1885959283)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Collection of spreads with only Count and an indexer. Items come back as IDispatch objects
    /// and must be cast to Spread before use.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("2407F2DB-4E36-11D1-8047-0060B03C02E4")]
    public interface Spreads : System.Collections.IEnumerable {
        /// <summary>
        /// The same Count DispId is used by every collection interface in this namespace. Each read
        /// is a live server call, so a loop condition such as i &lt; spreads.Count asks the server
        /// again on every pass; reading it once into a local avoids that.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1668183141)]
        int Count {
            [global::System.Runtime.InteropServices.DispIdAttribute(1668183141)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// The Index is a VARIANT, so an int or a string can be passed and is forwarded unchanged;
        /// whether lookups start at 0 or 1 is decided by the server. DispId 0 makes this the COM
        /// default value member, which is how late-bound callers index the collection too.
        /// </summary>
        object this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] {
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
    }
    
    /// <summary>
    /// Collection of stories that adds lookup by id to the usual Count and indexer.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("A3736540-4F5C-11D2-AB07-00C04FA349C7")]
    public interface Stories : System.Collections.IEnumerable {
        /// <summary>
        /// A live count, like the other collections. Stories added or removed by other calls
        /// between two reads change the value, so a stored count can go stale within a loop that
        /// edits text.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1668183141)]
        int Count {
            [global::System.Runtime.InteropServices.DispIdAttribute(1668183141)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// Returns IDispatch as object. A caller writes (Story)stories[i]; a failed cast shows up
        /// as an InvalidCastException raised when the interface query is refused.
        /// </summary>
        object this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] {
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Takes a plain int, the same type Story.Id returns, so an id read earlier can be passed
        /// straight back. The result is typed object rather than Story, so it needs the same cast
        /// as the indexer.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1115244868)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object ItemByID(
                    [global::System.Runtime.InteropServices.InAttribute()]
                    int Id);
    }
    
    /// <summary>
    /// A story's text content and its views as lines, texts, characters and tables, plus its
    /// overflow flag, id and linked XML element.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("EE96407F-06C6-11D2-AAC9-00C04FA349C7")]
    [global::System.Reflection.DefaultMemberAttribute("Name")]
    public interface Story {
        /// <summary>
        /// VARIANT-typed both ways. Reading may return a string or another value type depending on
        /// what the server holds, so callers should test the runtime type before treating it as
        /// text; writing replaces the content with whatever value is passed.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1885564532)]
        object Contents {
            [global::System.Runtime.InteropServices.DispIdAttribute(1885564532)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1885564532)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Read-only and recomputed by the server on each read. Code that edits Contents and then
        /// tests this flag sees the state after the edit, because both calls go to the server in
        /// order.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1331057222)]
        bool Overflows {
            [global::System.Runtime.InteropServices.DispIdAttribute(1331057222)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// Shares its DispId with Table.Id; ids are resolved per object, so the two do not
        /// interfere. The value can be passed back to Stories.ItemByID.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1229201440)]
        int Id {
            [global::System.Runtime.InteropServices.DispIdAttribute(1229201440)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// Each of the text views returns an interface-marshaled collection wrapper. They are
        /// separate objects, so holding one doesn't keep the others in step; each read queries the
        /// server again.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1953263219)]
        Lines Lines {
            [global::System.Runtime.InteropServices.DispIdAttribute(1953263219)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Tables found in this story's text. Items of the returned collection are cast to Table to
        /// reach dimensions and borders.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1415736435)]
        Tables Tables {
            [global::System.Runtime.InteropServices.DispIdAttribute(1415736435)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Unlike the sibling collections, this one is marshaled as a VARIANT struct rather than an
        /// interface. The caller gets an object whose concrete type, such as an array or a wrapper,
        /// must be checked before use.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1937007475)]
        object TextContainers {
            [global::System.Runtime.InteropServices.DispIdAttribute(1937007475)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Marshaled as an interface like Lines and Characters. It gives another view over the same
        /// story text rather than a copy of it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1954051187)]
        Texts Texts {
            [global::System.Runtime.InteropServices.DispIdAttribute(1954051187)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The finest-grained of the story's text views. Enumerating it item by item costs one
        /// dispatch round trip per element, which matters for long stories.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1667789427)]
        Characters Characters {
            [global::System.Runtime.InteropServices.DispIdAttribute(1667789427)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Unlike every other member here, this property carries no DispId or MarshalAs attributes.
        /// The interop layer uses its default handling for the name and the XMLElement return type.
        /// </summary>
        XMLElement AssociatedXMLElement { get; }
    }
    
    /// <summary>
    /// A named stroke style. Instances come from StrokeStyles and can be passed to
    /// Rectangle.StrokeType.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("B36EB9CA-8E4B-4A1C-B81A-E8FAE5C6AE65")]
    [global::System.Reflection.DefaultMemberAttribute("Name")]
    public interface StrokeStyle {
        /// <summary>
        /// DispId 0 makes Name the COM default value of a stroke style, which matches the
        /// DefaultMember attribute on the interface. A late-bound caller reading the object's value
        /// gets this string. It is marshaled as a BSTR both ways.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(0)]
        string Name {
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
    }
    
    /// <summary>
    /// Collection of stroke styles with Count and an indexer. Elements are cast to StrokeStyle
    /// before Name can be read.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("C7389C0F-88CA-4F14-9F2B-DE5D00EE1AD8")]
    public interface StrokeStyles : System.Collections.IEnumerable {
        /// <summary>
        /// The same shared Count DispId. An empty collection reports 0, and any indexer call on it
        /// then fails inside the server rather than being checked here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1668183141)]
        int Count {
            [global::System.Runtime.InteropServices.DispIdAttribute(1668183141)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// The VARIANT index means a style can be looked up by name as well as by position, if the
        /// server accepts that. The result needs a cast to StrokeStyle.
        /// </summary>
        object this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] {
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
    }
    
    /// <summary>
    /// Collection of swatches. No element interface is declared here, so items stay as objects and
    /// can be passed directly to the VARIANT-typed color setters on Rectangle.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("A3736550-4F5C-11D2-AB07-00C04FA349C7")]
    public interface Swatches : System.Collections.IEnumerable {
        /// <summary>
        /// A live count of swatches, read through the same dispatch id as every other collection
        /// Count.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1668183141)]
        int Count {
            [global::System.Runtime.InteropServices.DispIdAttribute(1668183141)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// Returns IDispatch as object. Because FillColor and StrokeColor take VARIANTs, an item
        /// can be assigned to them without any cast.
        /// </summary>
        object this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] {
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
    }
    
    /// <summary>
    /// A table with dimensions, per-side border weights, an id and its cells. Instances are reached
    /// through Story.Tables and a cast.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("9CDC7984-8607-455F-818E-8BE6F828DEEC")]
    [global::System.Reflection.DefaultMemberAttribute("Name")]
    public interface Table {
        /// <summary>
        /// Height and Width are VARIANTs, so numbers pass unchanged and the server applies any unit
        /// handling. Setting one does not change the other on this side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1751607412)]
        object Height {
            [global::System.Runtime.InteropServices.DispIdAttribute(1751607412)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1751607412)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Written independently of Height. A caller that needs both updated sets them one after
        /// the other, as two dispatch calls.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2003072872)]
        object Width {
            [global::System.Runtime.InteropServices.DispIdAttribute(2003072872)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(2003072872)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Each of the four border weights has its own DispId, so setting all sides takes four
        /// separate writes. A value such as 1 written to TopBorderStrokeWeight leaves the other
        /// three unchanged.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1413641079)]
        object TopBorderStrokeWeight {
            [global::System.Runtime.InteropServices.DispIdAttribute(1413641079)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1413641079)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// VARIANT-typed like the other border weights. A non-numeric value is rejected only by the
        /// server, when the put call fails.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1279423351)]
        object LeftBorderStrokeWeight {
            [global::System.Runtime.InteropServices.DispIdAttribute(1279423351)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1279423351)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Independent of TopBorderStrokeWeight. Matching top and bottom borders needs both
        /// properties set explicitly.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1111651191)]
        object BottomBorderStrokeWeight {
            [global::System.Runtime.InteropServices.DispIdAttribute(1111651191)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1111651191)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// The last of the four side weights. Code that copies border settings between tables
        /// should read and write all four, because no combined property exists here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1380086647)]
        object RightBorderStrokeWeight {
            [global::System.Runtime.InteropServices.DispIdAttribute(1380086647)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1380086647)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Read-only and using the same DispId as Story.Id. Unlike stories, no lookup by this id is
        /// declared for tables in this code.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1229201440)]
        int Id {
            [global::System.Runtime.InteropServices.DispIdAttribute(1229201440)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// Returns the cells as an interface-marshaled collection. Per-cell work through it costs
        /// one round trip per access.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1130720371)]
        Cells Cells {
            [global::System.Runtime.InteropServices.DispIdAttribute(1130720371)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Collection of table style groups with Count and an indexer only. Nothing here declares the
    /// element interface, so items remain plain objects.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("8A87FD5A-A7A7-4267-8713-9A11A3F7955B")]
    public interface TableStyleGroups : System.Collections.IEnumerable {
        /// <summary>
        /// A live count read through the shared collection Count DispId.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1668183141)]
        int Count {
            [global::System.Runtime.InteropServices.DispIdAttribute(1668183141)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// VARIANT index forwarded as given, and an IDispatch result returned as object. The server
        /// decides whether a name or a position is accepted.
        /// </summary>
        object this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] {
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
    }
    
    /// <summary>
    /// Collection of table styles with the same Count and indexer pattern as the other collections.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("04FFA073-AECB-43A0-89BF-4263DE37A39E")]
    public interface TableStyles : System.Collections.IEnumerable {
        /// <summary>
        /// Re-read from the server on every access, like every Count here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1668183141)]
        int Count {
            [global::System.Runtime.InteropServices.DispIdAttribute(1668183141)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// DispId 0 marks the indexer as the collection's default value member. Items are returned
        /// uncast as objects, and invalid indexes fail in the server call.
        /// </summary>
        object this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] {
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
    }
}
