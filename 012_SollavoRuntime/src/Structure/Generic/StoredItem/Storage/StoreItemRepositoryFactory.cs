/*
 * Builds and runs a container-backed store of T items with their descriptors and attachments. The
 * factory lays out a root container whose children of the given item type each hold one serialized
 * data entry and an attachments sub-container, then wraps it in a repository that re-raises add
 * and delete notifications as item ids. Per-item adapters load by deserializing the data entry and
 * syncing it with the container metadata. They save by writing metadata, data bytes and buffered
 * attachments, and close the container after each. A translator turns LINQ Where expressions over
 * descriptors into a textual query string.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Query;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;
using Sollavo.Runtime.Structure.Forms.Data.Serialization;
using Sollavo.Runtime.Structure.Forms.StoredFormset;
using Sollavo.Runtime.Structure.Forms.StoredFormset.Storage;
using Sollavo.Runtime.Structure.Generic.Data.Serialization;
using Sollavo.Runtime.Structure.Generic.StoredItem.Storage;

namespace Sollavo.Runtime.Structure.Generic.StoredItem.Storage
{
	/// <summary>
	/// Walks a LINQ expression tree and appends a text form of it to a buffer; unsupported methods,
	/// operators, constants and members throw NotSupportedException.
	/// </summary>
	internal class DescriptorQueryExpressionTranslator : ExpressionVisitor
	{
		private System.Text.StringBuilder sb;

		internal DescriptorQueryExpressionTranslator()
		{
		}

		private static System.Linq.Expressions.Expression StripQuotes(System.Linq.Expressions.Expression e)
		{
			// Quote nodes wrap lambdas passed to Queryable methods; unwrapping any number of them
			// exposes the lambda itself.
			while (e.NodeType == System.Linq.Expressions.ExpressionType.Quote)
			{
				e = ((System.Linq.Expressions.UnaryExpression)e).Operand;
			}
			return e;
		}

		internal String Translate(System.Linq.Expressions.Expression expression)
		{
			// A fresh buffer per call keeps text from an earlier translation out of the result.
			sb = new System.Text.StringBuilder("");
			Visit (expression);
			return sb.ToString ();
		}

		protected override System.Linq.Expressions.Expression VisitMethodCall(System.Linq.Expressions.MethodCallExpression m)
		{
			if (m.Method.DeclaringType == typeof(Queryable) && m.Method.Name == "Where")
			{
				// Only the predicate's body is visited; the source in Arguments[0] is not written,
				// so the output holds just the filter text.
				System.Linq.Expressions.LambdaExpression lambda = (System.Linq.Expressions.LambdaExpression)StripQuotes(m.Arguments[1]);
				this.Visit(lambda.Body);
				return m;
			}

			if(m.Method.DeclaringType == typeof(IStoredItemDescriptor) &&  m.Method.Name == "GetValue")
			{
				// With a string constant argument, d.GetValue("Owner") writes key:Owner, because
				// strings are appended unquoted.
				sb.Append ("key:");
				this.Visit (m.Arguments [0]);
				return m;
			}

			if(m.Method.DeclaringType == typeof(IStoredItemDescriptor) &&  m.Method.Name == "Equals")
			{
				// The two arguments are written with the expression nodes' own ToString text, not
				// visited, so none of the constant or member rules below apply to them.
				sb.AppendFormat("Value(key:{0},{1})", m.Arguments [0] , m.Arguments [1]);
				return m;
			}

			throw new System.NotSupportedException(string.Format("The method '{0}' is not supported", m.Method.Name));
		}

		protected override System.Linq.Expressions.Expression VisitUnary(System.Linq.Expressions.UnaryExpression u)
		{
			switch (u.NodeType)
			{
			case System.Linq.Expressions.ExpressionType.Not:
				// The marker goes ahead of the operand, so !d.Flag becomes " != Flag".
				sb.Append(" != ");
				Visit(u.Operand);
				break;
			default:
				throw new NotSupportedException(string.Format("The unary operator '{0}' is not supported", u.NodeType));
			}
			return u;
		}

		protected override System.Linq.Expressions.Expression VisitBinary(System.Linq.Expressions.BinaryExpression b)
		{
			// s stays empty for And and Or, which write their own text, so the Compare block below
			// runs only for comparisons.
			String s = string.Empty;

			switch (b.NodeType)
			{
			case System.Linq.Expressions.ExpressionType.And:
			case System.Linq.Expressions.ExpressionType.AndAlso:

				// And and Or are written infix inside parentheses, so grouping from the
				// expression tree is kept.
				sb.Append("(");
				Visit(b.Left);
				sb.Append(" and ");
				Visit(b.Right);
				sb.Append(")");
				break;
			case System.Linq.Expressions.ExpressionType.Or:
			case System.Linq.Expressions.ExpressionType.OrElse:

				sb.Append("(");
				Visit(b.Left);
				sb.Append(" or ");
				Visit(b.Right);
				sb.Append(")");

				break;
			case System.Linq.Expressions.ExpressionType.Equal:
				s = "=";
				break;
			case System.Linq.Expressions.ExpressionType.NotEqual:
				s = "!=";
				break;
			case System.Linq.Expressions.ExpressionType.LessThan:
				s = "<";
				break;
			case System.Linq.Expressions.ExpressionType.LessThanOrEqual:
				s = "<=";
				break;
			case System.Linq.Expressions.ExpressionType.GreaterThan:
				s = ">";
				break;
			case System.Linq.Expressions.ExpressionType.GreaterThanOrEqual:
				s = ">=";
				break;
			default:
				throw new NotSupportedException(string.Format("The binary operator '{0}' is not supported", b.NodeType));
			}

			// The operator follows the right operand: d.Size > 5 becomes Compare(Size,5>).
			if (!string.IsNullOrEmpty (s)) {
				sb.Append ("Compare(");
				Visit (b.Left);
				sb.Append (",");
				Visit (b.Right);
				sb.Append (s).Append (")");
			}
				
			return b;
		}

		protected override System.Linq.Expressions.Expression VisitConstant(System.Linq.Expressions.ConstantExpression c)
		{
			IQueryable q = c.Value as IQueryable;

			// A queryable constant, the query root, is written as its element type name.
			if (q != null)
			{
				sb.Append(q.ElementType.Name);
			}
			else if (c.Value == null)
			{
				// Null is written as two double-quote characters.
				sb.Append("\"\"");
			}
			else
			{
				switch (Type.GetTypeCode(c.Value.GetType()))
				{
				case TypeCode.Boolean:
					sb.Append(((bool)c.Value) ? "true" : "false");
					break;
				case TypeCode.String:
					sb.Append(c.Value);
					break;
				case TypeCode.Object:
					// Variant constants are written through AsString; any other object type is
					// rejected.
					Variant v = c.Value as Variant;

					if (v != null)
					{
						sb.Append(v.AsString);
						break;
					}
					throw new NotSupportedException(string.Format("The constant for '{0}' is not supported",
						c.Value));

				case TypeCode.DBNull:
				default:
					// Numbers, chars, dates and DBNull fall back to their ToString text.
					sb.Append(c.Value);
					break;
				}
			}
			return c;
		}

		protected override System.Linq.Expressions.Expression VisitMemberAccess(System.Linq.Expressions.MemberExpression m)
		{
			// Only members read directly off the lambda parameter pass, e.g. d.Id writes Id; a
			// captured local arrives as a member of a closure constant and throws.
			if (m.Expression != null &&
				m.Expression.NodeType == System.Linq.Expressions.ExpressionType.Parameter)
			{
				sb.Append(m.Member.Name);
				return m;
			}

			throw new NotSupportedException(string.Format("The member '{0}' is not supported",
				m.Member.Name));
		}
	}

	/// <summary>
	/// Assembles the container layout and the repository for items of type T.
	/// </summary>
	public static class StoredItemRepositoryFactory<T>
		where T : IMetadataItemProvider
	{
		private static Container BuildContainer(IContainerContext containerContext, Variant containerType, IContainerBuilder outerContainerBuilder, IContainerBuilder innerContainerBuilder)
		{
			// Create an AttachmentData Content class
			ContentDefinition attchmentDataContentDef = new ContentDefinition(
				innerContainerBuilder.SameContainerContentFactory);

			// Create an ItemData content class
			ContentDefinition itemContentDef = new ContentDefinition(
				innerContainerBuilder.SameContainerContentFactory);

			// Create a container for ItemData containers
			IDescriptorReader innerMetaReader = innerContainerBuilder.GetContainerMetadataReader ("container.meta");
			// The item and attachment container definitions share this one reader and writer pair.
			IDescriptorWriter innerMetaWriter = innerContainerBuilder.GetContainerMetadataWriter ("container.meta");
			ContainerDefinition itemContainerDef = new ContainerDefinition(innerContainerBuilder.ContainerFactory,
				innerMetaReader, innerMetaWriter);
			ContainerDefinition attachmentContainerDef = new ContainerDefinition(
				innerContainerBuilder.ContainerFactory,
				innerMetaReader, 
				innerMetaWriter);

			attachmentContainerDef.AddContentType("AttachmentData", attchmentDataContentDef);
			itemContainerDef.AddContentType ("ItemData", itemContentDef);
			itemContainerDef.AddContainerType ("Attachments", attachmentContainerDef);
		
			IDescriptorReader outerMetaReader = outerContainerBuilder.GetContainerMetadataReader ("container.meta");
			IDescriptorWriter outerMetaWriter = outerContainerBuilder.GetContainerMetadataWriter ("container.meta");
			ContainerDefinition containerDef = new ContainerDefinition(outerContainerBuilder.ContainerFactory,
				outerMetaReader, outerMetaWriter);

			// Resulting tree: root, then children of containerType, each with ItemData content and
			// an Attachments child that holds AttachmentData content.
			containerDef.AddContainerType(containerType, itemContainerDef);

			// The root has no parent and the fixed key Items/Items; it uses the outer builder's
			// factory while everything below uses the inner builder's.
			return new Container(null, ContainerKey.Create("Items", "Items"), 
				containerContext, containerDef);
		}

		public static IStoredItemRepository<T> Create(Variant containerType, 
			IContainerContext containerContext, IContainerBuilder outerContainerBuilder, IContainerBuilder innerContainerBuilder,
			IArrayCreator arrayCreator = null)
		{
			Container rootContainer = BuildContainer (containerContext, containerType, outerContainerBuilder, innerContainerBuilder);

			// Change notifications for the root come from the outer builder and are forwarded by
			// the repository.
			IContainerObservableChanges<ContainerKey> observable = 
				outerContainerBuilder.GetContainerObservableSubjectHost(rootContainer);

			return new ItemRepositoryContainer<T> (containerType, rootContainer, observable, arrayCreator);
		}
	}

	/// <summary>
	/// Repository over the root container's children of one item type, with descriptors, items and
	/// notifications all keyed by the bare item id.
	/// </summary>
	public class ItemRepositoryContainer<T> : IStoredItemRepository<T>, IContainerObservableChanges<Variant>, IDisposable
		where T : IMetadataItemProvider
	{
		private readonly IContainer _container;
		private readonly Variant _itemType;
		private readonly IContainerObservableChanges<ContainerKey> _containerObservable;
		private readonly IArrayCreator _arrayCreator;

		private readonly Subject<Variant> _itemsAdded = new Subject<Variant>();
		private readonly Subject<Variant> _itemsDeleted = new Subject<Variant>();

		public ItemRepositoryContainer(Variant itemType, IContainer container,
			IContainerObservableChanges<ContainerKey> containerObservable,
			IArrayCreator arrayCreator)
		{
			_itemType = itemType;
			_arrayCreator = arrayCreator;
			_container = container;

			_containerObservable = containerObservable;
			// A null observable is allowed; ItemsAdded and ItemsDeleted then emit nothing until
			// Dispose completes them.
			if (_containerObservable != null) {
				// Each container key is reduced to its ItemId before re-emission.
				_containerObservable.ItemsAdded.Subscribe ((ContainerKey id) => {
					_itemsAdded.OnNext (id.ItemId);
				});
				_containerObservable.ItemsDeleted.Subscribe ((ContainerKey id) => {
					_itemsDeleted.OnNext (id.ItemId);
				});
			}
		}

		#region IStoredItemRepository implementation

		public IQueryable<IStoredItemDescriptor> Descriptors {
			get {
				// A new adapter is built on every read, over the children as they are at that
				// moment.
				ContainerDescriptorAdapter wrapped = new ContainerDescriptorAdapter(_itemType,
					_container.ChildrenOfType(_itemType),
					_container.ContainerContext
				);

				return wrapped.QueryableItems;
			}
		}

		public IItemProvider<Variant, IStoredItem<T>> Items {
			get {
				return new StoredItemProviderAdapter<T> (_container.ChildrenOfType(_itemType), _itemType, _arrayCreator);
			}
		}

		public void UpdateDescriptor (IStoredItemDescriptor descriptor)
		{
			// The descriptor's metadata is prepared before it is read out for saving.
			descriptor.Metadata.PrepareForSave ();

			bool created;
			// The child container is created when no item with the descriptor's Id exists yet, so
			// this call also registers new items.
			IContainer item = _container.ChildrenOfType(_itemType)
				.GetOrCreateItem (ContainerKey.Create(_itemType, descriptor.Id), out created);

			item.SaveMetadata (descriptor.Metadata.AsItemProvider ());
		}

		public IStoredItemDescriptor GetDescriptorById (Variant id)
		{
			// Goes through Descriptors, so a query provider handles the lookup when present;
			// returns null when no id matches.
			return Descriptors.FirstOrDefault (d => d.Id.Equals (id));
		}

		#endregion

		public void Dispose()
		{
			// Both streams are completed for subscribers before the source observable, if any, is
			// disposed.
			_itemsAdded.OnCompleted ();
			_itemsDeleted.OnCompleted ();

			if (_containerObservable != null) {
				_containerObservable.Dispose ();
			}
		}

		public IObservable<Variant> ItemsAdded
		{
			get {
				return _itemsAdded;
			}
		}

		public IObservable<Variant> ItemsDeleted
		{
			get {
				return _itemsDeleted;
			}
		}
	}

	/// <summary>
	/// Wraps one item's container: its data entry holds the serialized T, its metadata holds the
	/// descriptor values, and its Attachments child holds the attachments.
	/// </summary>
	public class StoredItemContainerAdapter<T>
		: IStoredItem<T>, IIdentifiable<Variant>
		where T : IMetadataItemProvider
	{
		private readonly IContainer _container;
		private readonly Variant _itemType;
		private readonly IArrayCreator _arrayCreator;

		public StoredItemContainerAdapter(IContainer container, Variant itemType, IArrayCreator arrayCreator)
		{
			_container = container;
			_arrayCreator = arrayCreator;
			_itemType = itemType;
		}

		public Variant Id 
		{
			get
			{
				return _container.Id.ItemId;
			}
		}

		private IItemProvider<Variant, IAttachment> _attachments;

		public IItemProvider<Variant, IAttachment> Attachments 
		{ 
			get
			{
				// Cached after first use, so every read on this adapter yields the same provider
				// instance, which SaveAttachments compares against.
				return _attachments ?? (_attachments = new AttachmentProviderAdapter(_container.ChildrenOfType ("Attachments")));
			}
		}

		#region IStoredItem<T> implementation

		public IStoredItemDescriptor GetDescriptor()
		{
			var desc = _container.LoadMetadata();
			return new StoredItemDescriptor (Id, new ItemProviderMetadata(desc));
		}

		public T Load()
		{
			T obj = default(T);

			bool created;

			// Fetching the data entry creates it when absent; a new, empty entry leaves obj at
			// default(T) and skips reading and syncing.
			IContainerContent item = _container.Items.GetOrCreateItem (ContainerKey.Create ("ItemData", "Default"), out created);

			if (!created)
			{
				using(MemoryStream source = new MemoryStream(item.ReadData()))
				{
					PackedBinaryStreamReader reader = new PackedBinaryStreamReader(source, _arrayCreator, null);
					StoredItemStreamReader<T> itemReader = new StoredItemStreamReader<T>(reader);
					obj = itemReader.Read();
				}

				var desc = GetDescriptor();
				// When Synchronize reports a change, the object is saved at once, rewriting the
				// container metadata and data entry.
				if (MetadataSynchronizer.Synchronize(desc.Metadata, obj))
				{
					Save(obj);
				}
			}

			// Attachments are wrapped in an in-memory decorator so edits stay buffered until Save;
			// a null object is skipped.
			LoadAttachments(obj);

			_container.Close ();

			return obj;
		}

		private void LoadAttachments(T data)
		{
			IHasAttachments hasAttachments = data as IHasAttachments;
			if (hasAttachments == null) {
				return;
			}
			hasAttachments.Attachments = new MemoryAttachmentProviderDecorator (Attachments);
		}

		public void Save(T data)
		{
			data.PrepareForSave ();

			// Each metadata value is wrapped by WrapValue before the container stores it.
			_container.SaveMetadata (data.MetadataValues.Adapt(WrapValue));

			bool created;
			IContainerContent item = _container.Items.GetOrCreateItem (ContainerKey.Create ("ItemData", "Default"), out created);
			using(MemoryStream target = new MemoryStream())
			{
				PackedBinaryStreamWriter writer = new PackedBinaryStreamWriter(target);
				StoredItemStreamWriter<T> itemWriter = new StoredItemStreamWriter<T>(writer);

				itemWriter.Write (data);

				target.Seek(0, SeekOrigin.Begin);

				// ToArray copies the whole buffer, so the data entry receives the full serialized
				// item.
				item.WriteData (target.ToArray ());
			}

			SaveAttachments (data);

			_container.Close ();
		}

		private void SaveAttachments(T data)
		{
			IHasAttachments hasAttachments = data as IHasAttachments;
			if (hasAttachments == null) {
				return;
			}

			MemoryAttachmentProviderDecorator memoryDecorator = hasAttachments.Attachments as MemoryAttachmentProviderDecorator;
			if (memoryDecorator == null) {
				return;
			}

			// Reference comparison: a decorator made by Load on this same adapter wraps this exact
			// provider and can commit straight to it.
			if (memoryDecorator.Inner == Attachments) {
				memoryDecorator.CommitToInnerProvider ();
				return;
			}

			// Otherwise the decorator wraps some other provider, so each buffered attachment is
			// copied by Id into this container: bytes, each metadata entry, then a metadata save.
			foreach(IAttachment a in memoryDecorator.Items) 
			{
				IAttachment physicalAttachment = Attachments.GetItem (a.Id, true);
				physicalAttachment.WriteData (a.ReadData ());
				a.Metadata.ForEach (v => {
					physicalAttachment.Metadata[v.Id] = v.Value;
				});
				physicalAttachment.SaveMetadata ();
			}

			// Afterwards the decorator is handed this container's provider through Reset.
			memoryDecorator.Reset (Attachments);
		}

		private static IMetadataValue WrapValue(IMetadataValue arg)
		{
			return new MetadataValueAdapterCore(arg);
		}

		public bool Delete()
		{
			// The item's own container is closed before its parent deletes it by item type and Id;
			// the result is always true.
			_container.Close ();
			ContainerKey targetContainer = ContainerKey.Create (_itemType, Id);
			_container.Parent.Children.Delete (targetContainer);
			return true;
		}

		#endregion
	}

	/// <summary>
	/// Exposes item containers as stored items keyed by item id, wrapping each one in a
	/// StoredItemContainerAdapter.
	/// </summary>
	public class StoredItemProviderAdapter<T>
	: ItemProviderAdapter<ContainerKey, Variant, IContainer, IStoredItem<T>>
	where T: IMetadataItemProvider
	{
		private readonly Variant _itemType;
		private readonly IArrayCreator _arrayCreator;

		public StoredItemProviderAdapter(IItemProvider<ContainerKey, IContainer> inner, Variant itemType,
			IArrayCreator arrayCreator)
			: base (inner)
		{
			_itemType = itemType;
			_arrayCreator = arrayCreator;
		}

		protected override IStoredItem<T> WrapItem(IContainer innerItem)
		{
			return new StoredItemContainerAdapter<T> (innerItem, _itemType, _arrayCreator);
		}

		protected override Variant WrapKey(ContainerKey innerKey)
		{
			return innerKey.ItemId;
		}

		protected override ContainerKey UnWrapKey(Variant outerKey)
		{
			// Keys are mapped back with the repository item type given at construction.
			return ContainerKey.Create (_itemType, outerKey);
		}
	}
}
