// Stand-in for the Revit API (Autodesk.Revit.DB), which can't be had outside Revit: a document held in memory, with
// categories, elements, element types and parameters, built through public constructors by the example host and the tests.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementId
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1);

        public ElementId(int id)
        {
            IntegerValue = id;
        }

        public int IntegerValue { get; }

        public override bool Equals(object obj) => obj is ElementId other && other.IntegerValue == IntegerValue;
        public override int GetHashCode() => IntegerValue;
        public static bool operator ==(ElementId a, ElementId b) => Equals(a, b);
        public static bool operator !=(ElementId a, ElementId b) => !Equals(a, b);
    }

    public class Category
    {
        public Category(int id, string name)
        {
            Id = new ElementId(id);
            Name = name;
        }

        public ElementId Id { get; }
        public string Name { get; }
    }

    public class Settings
    {
        public List<Category> Categories { get; } = new List<Category>();
    }

    public class ProjectInfo
    {
        public ProjectInfo(string uniqueId)
        {
            UniqueId = uniqueId;
        }

        public string UniqueId { get; }
    }

    public class Document
    {
        private readonly List<Element> _elements = new List<Element>();

        public Document(string title, ProjectInfo projectInformation)
        {
            Title = title;
            ProjectInformation = projectInformation;
        }

        public string Title { get; }
        public ProjectInfo ProjectInformation { get; }
        public Settings Settings { get; } = new Settings();
        internal IEnumerable<Element> Elements => _elements;

        /// <summary>
        /// Elements reach the document only through this method, which also sets their Document.
        /// Revit has no such method and creates elements through its own creation calls.
        /// </summary>
        public T Add<T>(T element) where T : Element
        {
            element.Document = this;
            _elements.Add(element);
            return element;
        }

        /// <summary>
        /// New elements get the largest id in the document plus one, so an empty document gives 1.
        /// Revit assigns element ids itself.
        /// </summary>
        internal int NextId() => _elements.Select(e => e.Id.IntegerValue).DefaultIfEmpty(0).Max() + 1;

        public Element GetElement(ElementId id) => _elements.FirstOrDefault(e => e.Id == id);
    }

    public class Element
    {
        private readonly List<Parameter> _parameters = new List<Parameter>();

        public Element(int id, string name, Category category, params Parameter[] parameters)
        {
            Id = new ElementId(id);
            Name = name;
            Category = category;
            foreach (var parameter in parameters)
            {
                parameter.Element = this;
                _parameters.Add(parameter);
            }
        }

        public ElementId Id { get; }
        public string Name { get; }
        public Category Category { get; }
        public Document Document { get; internal set; }
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;
        public ParameterSet Parameters => new ParameterSet(_parameters);

        public IList<Parameter> GetOrderedParameters() => _parameters.ToList();
    }

    public class ParameterSet : System.Collections.IEnumerable
    {
        private readonly IEnumerable<Parameter> _parameters;

        internal ParameterSet(IEnumerable<Parameter> parameters)
        {
            _parameters = parameters;
        }

        public System.Collections.IEnumerator GetEnumerator() => _parameters.GetEnumerator();
    }

    public class ElementSet
    {
    }

    public class ElementType : Element
    {
        public ElementType(int id, string name, Category category, params Parameter[] parameters) : base(id, name, category, parameters)
        {
        }
    }

    public class FamilySymbol : ElementType
    {
        public FamilySymbol(int id, string name, Category category, params Parameter[] parameters) : base(id, name, category, parameters)
        {
        }
    }

    public class WallType : ElementType
    {
        public WallType(int id, string name, Category category, params Parameter[] parameters) : base(id, name, category, parameters)
        {
        }
    }

    public class FamilyInstance : Element
    {
        public FamilyInstance(int id, string name, Category category, FamilySymbol symbol, params Parameter[] parameters) : base(id, name, category, parameters)
        {
            Symbol = symbol;
        }

        public FamilySymbol Symbol { get; }
    }

    public class Wall : Element
    {
        public Wall(int id, string name, Category category, WallType wallType, params Parameter[] parameters) : base(id, name, category, parameters)
        {
            WallType = wallType;
        }

        public WallType WallType { get; }
    }

    public class View : Element
    {
        private readonly Dictionary<ElementId, bool> _filters = new Dictionary<ElementId, bool>();

        public View(int id, string name) : base(id, name, null)
        {
        }

        public void AddFilter(ElementId filterElementId) => _filters[filterElementId] = true;
        public void SetFilterVisibility(ElementId filterElementId, bool visible) => _filters[filterElementId] = visible;
        public bool GetFilterVisibility(ElementId filterElementId) => _filters[filterElementId];
        public ICollection<ElementId> GetFilters() => _filters.Keys.ToList();
    }

    /// <summary>
    /// Start and Commit do nothing here, and nothing checks that a change happens inside a started
    /// transaction. Revit throws when a document is modified outside one, and rolls back a started
    /// transaction that is disposed without Commit.
    /// </summary>
    public class Transaction : System.IDisposable
    {
        public Transaction(Document document, string name)
        {
        }

        public void Start()
        {
        }

        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode
    {
        Manual
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class TransactionAttribute : System.Attribute
    {
        public TransactionAttribute(TransactionMode mode)
        {
        }
    }
}

namespace Autodesk.Revit.Creation
{
    public class ItemFactoryBase
    {
    }
}
