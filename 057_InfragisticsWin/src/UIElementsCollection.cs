using System;
using System.Collections;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Represents the collection of <see cref="UIElement"/> instances.
	/// </summary>
	public class UIElementsCollection:System.Collections.ArrayList
	{
		/// <summary>
		/// Creates a new instance of the <see cref="UIElementsCollection"/> class.
		/// </summary>
		/// <param name="initialCapacity">Initial number of elements that the collection can contain.</param>
		public UIElementsCollection( int initialCapacity ) : base( initialCapacity )
		{
		}

		/// <summary>
		/// Adds a <see cref="UIElement"/> to the end of the collection.
		/// </summary>
        /// <param name="element">The element to be added.</param>
        /// <returns>The zero-based index at which the value has been added.</returns>
        /// <exception cref="ArgumentException">
        /// If the element attempts to add itself to its owned ChildElements collection.
        /// </exception>
		public int Add( UIElement element )
        {
            // The cast to object sends the call through the overridden Add(object), so the type
            // check and the self-parenting check both run.
            return this.Add((object)element);
        }

        /// <summary>
        /// Adds an <see cref="UIElement"/> to the end of the collection.
        /// </summary>
        /// <param name="value">The element to be added to the end of the ArrayList.</param>
        /// <returns>The ArrayList index at which the value has been added.</returns>
        /// <exception cref="ArgumentException">
        /// If the element is not the correct type, or if the element attempts to add
        /// itself to its owned ChildElements collection.
        /// </exception>
        public override int Add(object value)
        {
            // Every add path, the typed overload included, ends here. This is the one place where
            // a value that is not a UIElement is turned away with an ArgumentException.
            UIElement element = value as UIElement;

            if (element == null)
                throw new ArgumentException(SR.GetString("LER_ArgumentException_133", value.GetType().Name));

            // An element may not be added to its own ChildElements collection, because that would
            // make it its own child. HasChildElementsCollection is tested first so that
            // ChildElements is read only when the element already has one.
            if (element.HasChildElementsCollection &&
                object.ReferenceEquals(this, element.ChildElements))
                throw new ArgumentException(SR.GetString("LE_ArgumentException_19"));

            return base.Add(value);
        }

        /// <summary>
		/// Inserts the <see cref="UIElement"/> instance into the collection at specified position.
		/// </summary>
		/// <param name="index">Index at which the object is to be inserted.</param>
		/// <param name="element"><see cref="UIElement"/> to insert.</param>
		public void Insert( int index, UIElement element )
		{
			// The cast sends the call through the overridden Insert(int, object), so the type
			// check applies here as well.
			this.Insert( index, (object)element );
		}

		/// <summary>
		/// Inserts the <see cref="UIElement"/> instance into the collection at specified position.
		/// </summary>
		/// <param name="index">Index at which the object is to be inserted.</param>
		/// <param name="value"><see cref="UIElement"/> to insert.</param>
		public override void Insert( int index, object value )
		{
			// Insert checks only the type. It does not test whether an element is being placed in
			// its own ChildElements collection, as Add does.
			if ( ! ( value is UIElement ) )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_20", value.GetType().Name ) );

			base.Insert( index, value );
		}

		/// <summary>
		/// Copies entire contents of the <see cref="UIElementsCollection"/> to an one-dimensional <see cref="UIElement"/> array.
		/// </summary>
		/// <param name="elementArray">Array to contain <see cref="UIElement"/> instances.</param>
		/// <param name="arrayIndex">The zero-based index in array at which the collection contents are to be copied.</param>
		public void CopyTo( UIElement[] elementArray,int arrayIndex )
		{
			// ArrayList.CopyTo throws if the array is too short to hold Count items starting at
			// arrayIndex.
			base.CopyTo( (Array)( elementArray ), arrayIndex );
		}

		/// <summary>
		/// Removes the <see cref="UIElement"/> instance from the collection.
		/// </summary>
		/// <param name="element"><see cref="UIElement"/> to remove.</param>
		public void Remove( UIElement element )
		{
			base.Remove( element );
		}

		/// <summary>
		/// Returns the index of the <see cref="UIElement"/> instance in the collection.
		/// </summary>
		/// <param name="element"><see cref="UIElement"/> to return index of.</param>
		/// <returns>Specified <see cref="UIElement"/>'s index.</returns>
		public int IndexOf( UIElement element )
		{
			return base.IndexOf( element );
		}

		/// <summary>
		/// Determines whether the collection contains the specified <see cref="UIElement"/> object.
		/// </summary>
		/// <param name="element"><see cref="UIElement"/> to search for.</param>
		/// <returns><b>True</b> if the <see cref="UIElement"/> is contained in the collection; otherwise, false.</returns>
		public bool Contains( UIElement element )
		{
			return base.Contains( element );
		}

		/// <summary>
		/// Indexes into the collection of <see cref="UIElement"/> instances.
		/// </summary>
		public UIElement this[ int index ]
		{
			// Items that came in through Add or Insert are always UIElement, so this cast holds
			// for them.
			get { return (UIElement)( base[ index ] ); }
			set { base[ index ] = value; }
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the collection.
		/// </summary>
		/// <returns>An enumerator object that can be used to iterate through the collection.</returns>
		public UIElementEnumerator GetEnumerator()
		{
			// This hides ArrayList.GetEnumerator, so a foreach over a UIElementsCollection
			// variable yields UIElement values without casts. Through an IEnumerable reference the
			// base enumerator is used instead.
			return new UIElementEnumerator( this );
		}

		/// <summary>
		/// Provides a type-safe iterator over the elements in a UIElementsCollection.
		/// </summary>
		public class UIElementEnumerator: System.Collections.IEnumerator
		{
			private UIElementsCollection elements;
			/// <summary>
			/// -1 places the enumerator before the first element. Current may be read only after
			/// MoveNext has returned true.
			/// </summary>
			private int position = -1;

			internal UIElementEnumerator( UIElementsCollection elements )
			{
				this.elements = elements;
			}

			/// <summary>Advances the enumerator to the next element.</summary>
			/// <returns>true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.</returns>
			public bool MoveNext()
			{
				// Count is read on every call rather than captured, so the enumerator follows the
				// live list. On an empty collection the first call compares -1 < -1 and returns
				// false.
				if ( this.position < this.elements.Count - 1 )
				{
					this.position ++;
					return true;
				}

				return false;
			}

			/// <summary>Sets the enumerator to its initial position, which is before the first element in the collection.</summary>
			public void Reset()
			{
				this.position = -1;
			}

			/// <summary>
			/// Returns the current element in the collection.
			/// </summary>
			public UIElement Current
			{
				get { return this.elements[ this.position ]; }
			}

			#region IEnumerator Members

			object IEnumerator.Current
			{
				get { return this.elements[ this.position ]; }
			}

			#endregion
		}
	}
}
