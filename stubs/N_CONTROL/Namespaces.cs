// Stand-in for the platform's web control sub-namespaces that pages of the program import.
// The program imports them but uses none of their types; a namespace only exists for a using
// directive when it holds a type, so each one holds this internal marker.

namespace BraraRia.N_CONTROL.Binder { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Button { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Class { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.CommonDialog { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Control { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Converter { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Core { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.DataCtrl { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.EDataField { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Exception { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Extenders { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Form { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.GQuery { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.GROUP { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Grid { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.GridView { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Helper { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Interface { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Language { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.N_GRID { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.N_TTABLEQUERY { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.N_WINFORM { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Page { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Page.Builder { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Property { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.STYLE { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.TSqlParser { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Tools { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.UserControlClass { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Utility { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.VALUE { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.WCtrl { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.WCtrl.NetPark { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.WCtrl.UIComponent { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Web { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Win { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.Win.Dialog { internal static class NamespaceMarker { } }
namespace BraraRia.N_CONTROL.web.ueditor { internal static class NamespaceMarker { } }
