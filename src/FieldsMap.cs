/*
 * Fixed-size grid stored in a flat list, indexed column by column.
 */
using System;
using System.Collections.Generic;

public class FieldsMap<T> {

    public readonly int height;
    public readonly int width;

    public readonly List<T> fields;

    public FieldsMap( int height, int width ) {

        this.height = height;
        this.width = width;

		fields = new List<T>();
    }

    public T GetField( int x, int y ) {
        if ( x < 0 || y < 0 || x >= width || y >= height )
            throw new ArgumentOutOfRangeException( " X: " + x + " Y: " + y );

        // In a map 4 high, (2,3) sits at index 11; an out-of-range x or y throws before indexing.
        return fields[height * x + y];
    }

}
