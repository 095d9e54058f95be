using System;
using System.Collections.Generic;
using UnityEngine;

namespace MimeVio.BitmapDrawing
{
	/// <summary>
	/// Texture2D drawing helpers. Callers give y from the top and each write flips it with height -
	/// y. Nothing shows until the caller runs Apply().
	/// </summary>
	public static class BitmapDrawingExtensions
	{

		/// <summary>
		/// Draw a pixel on the texture
		/// </summary>
		/// <param name="texture">texture</param>
		/// <param name="x">x</param>
		/// <param name="y">y</param>
		/// <param name="color">pixel's color</param>
		public static void DrawPixel(this Texture2D texture, int x, int y, Color color)
		{
			//Add a security to prevent an index out of bound if we draw a point out of texture
			if (x < 1 || x >= texture.width || y < 1 || y >= texture.height) return;

			//Point
			texture.SetPixel(x, TransformToLeftTop_y(y,texture.height), color);
			
			//Crosswise
			texture.SetPixel(x - 1, TransformToLeftTop_y(y, texture.height) - 1, color);
			// Each point is an X of five pixels: the centre and its four diagonal neighbours. The
			// x ≥ 1 and y < height bounds keep x - 1 and the flipped y - 1 at or above 0.
			texture.SetPixel(x - 1, TransformToLeftTop_y(y, texture.height) + 1, color);
			texture.SetPixel(x + 1, TransformToLeftTop_y(y, texture.height) + 1, color);
			texture.SetPixel(x + 1, TransformToLeftTop_y(y, texture.height) - 1, color);

		}

		/// <summary>
		/// To draw a pixel when you don't have the texture in argument.
		/// It can be used when you use the method "SetPixels" for example :
		/// Create an array of color :
		/// _pixels = texture.GetPixels();
		/// Draw pixels with this method
		/// _pixels.DrawPixel(...);
		/// texture.SetPixels(_pixels);
		/// texture.Apply(); 
		/// </summary>
		/// <param name="texture">texture</param>
		/// <param name="x">x</param>
		/// <param name="y">y</param>
		/// <param name="width">texture's width</param>
		/// <param name="height">texture's height</param>
		/// <param name="color">color of the pixel</param>
		public static void DrawPixel(this Texture2D texture, int x, int y,int width,int height, Color color)
		{
			//Add a security to prevent an index out of bound if we draw a point out of texture
			if (x < 1 || x >= width || y < 1 || y >= height) return;

			//Point
			texture.SetPixel(x,TransformToLeftTop_y(y,height), color);
			
			//Crosswise
			texture.SetPixel(x - 1, TransformToLeftTop_y(y, height) - 1, color);
			// Checks bounds against the width and height passed in, so Line reads them from the
			// texture only once.
			texture.SetPixel(x - 1, TransformToLeftTop_y(y, height) + 1, color);
			texture.SetPixel(x + 1, TransformToLeftTop_y(y, height) + 1, color);
			texture.SetPixel(x + 1, TransformToLeftTop_y(y, height) - 1, color);
		}


		/// <summary>
		/// Draw a Circle with "DrawLine" fashion
		/// </summary>
		/// <param name="texture"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="radius"></param>
		/// <param name="color"></param>
		public static void DrawCircle(this Texture2D texture, int x, int y, int radius, Color color)
		{
			Circle(texture, x, y, radius, color);
		}
		
		
		/// <summary>
		/// Draw filled Circle with "ScanLineCircle" fashion
		/// </summary>
		public static void DrawFilledCircle(this Texture2D texture, int x, int y, int radius, Color color)
		{
			Circle(texture, x, y, radius, color, true);
		}

		/// <summary>
		/// Create a new circle
		/// </summary>
		/// <param name="texture">texture</param>
		/// <param name="x">x</param>
		/// <param name="y">y</param>
		/// <param name="radius">radius</param>
		/// <param name="color">line's color</param>
		/// <param name="filled">filled or not</param>
		private static void Circle(Texture2D texture, int x, int y, int radius, Color color,bool filled=false)
		{
			// Midpoint circle. cx is the x offset, which starts at radius, and cy is the y
			// offset. err is the decision value, so radius 12 starts at -11. Each pass covers one
			// step of all eight octants until the offsets cross.
			int cx = radius;
			int cy = 0;
			int err = 1 - cx;

			while (cx >= cy)
			{
				//Draw pixels
				if (!filled) PlotCircle(texture,cx, x, cy, y, color);
				else ScanLineCircle(texture,cx,  x, cy, y, color);

				cy++;

				if (err < 0)
				{
					// err < 0 means the point is still inside the circle, so only cy advances.
					err += 2 * cy + 1;
				}
				else
				{
					cx--;
					// Otherwise the x offset also moves in by one.
					err += 2 * (cy - cx + 1);
				}
			}
		}

		//Draw the pixels in the circle
		private static void PlotCircle(Texture2D texture, int cx, int x, int cy, int y,Color color)
		{
			// cx and cy are the two offsets and x, y the centre. Swapping and negating them gives
			// the eight symmetric points.
			texture.DrawPixel(cx + x, cy + y, color);
			texture.DrawPixel(cy + x, cx + y, color);
			texture.DrawPixel(-cx + x, cy + y, color);
			texture.DrawPixel(-cy + x, cx + y, color);
			texture.DrawPixel(-cx + x, -cy + y, color);
			texture.DrawPixel(-cy + x, -cx + y, color);
			texture.DrawPixel(cx + x, -cy + y, color);
			texture.DrawPixel(cy + x, -cx + y, color);
		}
		//Lines
		private static void ScanLineCircle(Texture2D texture, int cx, int x, int cy, int y,Color color)
		{
			// Four horizontal spans per step fill the disc row by row.
			texture.DrawLine(cx + x, cy + y, -cx + x, cy + y, color);
			texture.DrawLine(cy + x, cx + y, -cy + x, cx + y, color);
			texture.DrawLine(-cx + x, -cy + y, cx + x, -cy + y, color);
			texture.DrawLine(-cy + x, -cx + y, cy + x, -cx + y, color);
		}
		

		/// <summary>
		/// Fills the area with color.
		/// </summary>
		/// <param name="texture">Texture.</param>
		/// <param name="startX">X.</param>
		/// <param name="startY">Y.</param>
		/// <param name="newColor">New color.</param>
		public static void FloodFill (this Texture2D texture, int startX, int startY, Color newColor)
		{
			// A start outside the texture (y runs from 1 to height) fills nothing.
			if (startX < 0 || startX >= texture.width || startY < 1 || startY > texture.height) return;

			// The start y is flipped into the bottom-up row order that GetPixels uses.
			Point p = new Point(startX, TransformToLeftTop_y(startY, texture.height));
			Flat2DArray data = new Flat2DArray(texture.height,texture.width, texture.GetPixels());
			
			Color oldColor = texture.GetPixel(p.X, p.Y);
			
			int width = texture.width;
			int height = texture.height;
			
			// If the colours are equal, painted pixels would still match oldColor and be queued
			// again.
			if (oldColor == newColor) return;

			// Pixels are painted when queued, so each is queued at most once.
			data[p.X, p.Y] = newColor;
	
			Queue<Point> toCheck = new Queue<Point>();

			toCheck.Enqueue(p);

			int safty = 0; //we just quit if we get past the limit

			// Since each pixel is queued once, width × height dequeues is enough. Passing it
			// returns before SetPixels, which leaves the texture unchanged.
			int maxlimit = width * height; //cant be any larger than this without being a loop

			while (toCheck.Count > 0)
			{
				safty++;

				if (safty > maxlimit)
				{
					return; //halt, not supposed to be this hard (something went wrong?)
				}
				
				Point point = toCheck.Dequeue();
				
				int px = point.X;
				int py = point.Y;
				
				// Four-way fill: diagonal neighbours are not followed.
				if ((px > 0) && (data[px - 1, py] == oldColor))
				{
					data[px - 1, py] = newColor;
					toCheck.Enqueue(new Point(px - 1, py));
				}
				
				if ((px < width - 1) && (data[px + 1, py] == oldColor))
				{
					data[px + 1, py] = newColor;
					toCheck.Enqueue(new Point(px + 1, py));
				}
				
				if ((py > 0) && (data[px, py - 1] == oldColor))
				{
					data[px, py - 1] = newColor;
					toCheck.Enqueue(new Point(px, py - 1));
				}
				
				if ((py < height - 1) && (data[px, py + 1] == oldColor))
				{
					data[px, py + 1] = newColor;
					toCheck.Enqueue(new Point(px, py + 1));
				}
			}
			
			// Writes the pixels back; the caller still has to Apply().
			texture.SetPixels(data.data);
		}

		/// <summary>
		/// Draw the specified rectangle in texture.
		/// </summary>
		/// <param name="texture">Texture.</param>
		/// <param name="rectangle">Rectangle.</param>
		/// <param name="color">Color.</param>
		public static void DrawRectangle(this Texture2D texture, Rect rectangle, Color color)
		{
			// The rectangle's position and size are cut to whole pixels and y is measured from the
			// top.
			int x = (int)rectangle.x;
			int y = (int)rectangle.y;
			int height = (int)rectangle.height;
			int width = (int)rectangle.width;
			texture.DrawLine(x, y, x, y + height, color);
			texture.DrawLine(x, y + height, x + width, y + height, color);
			texture.DrawLine(x + width, y + height, x + width, y, color);
			texture.DrawLine(x + width, y, x, y, color);
		}
		
		/// <summary>
		/// Draws the filled rectangle.
		/// </summary>
		/// <param name="texture">Texture.</param>
		/// <param name="rectangle">Rectangle.</param>
		/// <param name="color">Color.</param>
		public static void DrawFilledRectangle(this Texture2D texture, Rect rectangle, Color color)
		{
			// Writes the block directly with SetPixels, without the X-shaped pixels.
			Color[] fill = new Color[(int)rectangle.width * (int)rectangle.height];
			
			//Fill the color array
			for (int i =0 ; i < fill.Length ; i ++) fill[i] = color;

			// Converts the top edge to the bottom-origin row of the lower edge: height 512, y 10
			// and h 20 give 482.
			int y = TransformToLeftTop_y(rectangle.y, texture.height) - (int)rectangle.height;
			
			texture.SetPixels((int)rectangle.x, y,(int)rectangle.width, (int)rectangle.height, fill);
		}


		/// <summary>
		/// Draws the line
		/// </summary>
		/// <param name="texture">Texture.</param>
		/// <param name="start">Start.</param>
		/// <param name="end">End.</param>
		/// <param name="color">Color.</param>
		public static void DrawLine(this Texture2D texture, Vector3 start, Vector3 end, Color color)
		{
			// The float coordinates are cut toward zero and z is ignored.
			Line(texture, (int)start.x, (int)start.y, (int)end.x, (int)end.y, color);
		}

		/// <summary>
		/// Draws the line
		/// </summary>
		/// <param name="texture">Texture.</param>
		/// <param name="start">Start.</param>
		/// <param name="end">End.</param>
		/// <param name="color">Color.</param>
		public static void DrawLine(this Texture2D texture, Vector2 start, Vector2 end, Color color)
		{
			Line(texture, (int)start.x, (int)start.y, (int)end.x, (int)end.y, color);
		}

		/// <summary>
		/// Draws the line.
		/// </summary>
		/// <param name="texture">Texture.</param>
		/// <param name="x0">x0 position</param>
		/// <param name="y0">y0 position</param>
		/// <param name="x1">x1 position</param>
		/// <param name="y1">y1 position</param>
		/// <param name="color">Color.</param>
		public static void DrawLine(this Texture2D texture,int x0, int y0, int x1, int y1, Color color)
		{
			Line(texture, x0, y0, x1, y1, color);
		}


		/// <summary>
		/// Lines the specified texture, x0, y0, x1, y1 and color.
		/// I use bresenham's algorithm
		/// </summary>
		/// <param name="texture">Texture.</param>
		/// <param name="x0">The x coordinate.</param>
		/// <param name="y0">The y coordinate.</param>
		/// <param name="x1">The width coordinate.</param>
		/// <param name="y1">The height coordinate.</param>
		/// <param name="color">Color.</param>
		private static void Line(Texture2D texture, int x0, int y0, int x1, int y1, Color color)
		{
			int width = texture.width;
			int height = texture.height;
			
			// Steep lines swap their axes so x always steps by exactly one.
			bool steep = Math.Abs(y1 - y0) > Math.Abs(x1 - x0);
			
			if (steep)
			{
				Swap(ref x0, ref y0);
				Swap(ref x1, ref y1);
			}
			
			// Always draws from left to right.
			if (x0 > x1)
			{
				Swap(ref x0, ref x1);
				Swap(ref y0, ref y1);
			}
			
			int dx = x1 - x0;
			int dy = Math.Abs(y1 - y0);
			
			// For (0,0)-(4,2), dx is 4, dy is 2 and error starts at 2. This draws (0,0), (1,0),
			// (2,1) and (3,1).
			int error = dx / 2;
			int ystep;
			int yy = y0;
			
			if (y0 < y1) ystep = 1;
			else ystep = -1;
			
			// The end x is excluded, so the last point is not drawn and a zero-length line draws
			// nothing.
			for (int x = x0; x < x1; x++)
			{
				// Swaps the coordinates back for steep lines.
				if (steep) texture.DrawPixel(yy, x, width, height, color);
				else texture.DrawPixel(x, yy, width, height, color);
				
				error -= dy;
				
				if (error < 0)
				{
					yy += ystep;
					error += dx;
				}
			}
		}

		/// <summary>
		/// Swap the specified int by reference.
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		private static void Swap(ref int x, ref int y)
		{
			int t = x;
			x = y;
			y = t;
		}


		/// <summary>
		/// Transforms bottom y to left top y.
		/// Unity's texture coordinates are on bottom-left,
		/// so we need to transform it to top-left
		/// </summary>
		/// <returns>The left to bottom resulted y.</returns>
		/// <param name="y">The vertical coordinate.</param>
		/// <param name="height">Height of the texture.</param>
		private static int TransformToLeftTop_y(int y, int height)
		{
			// With height 512, y 0 maps to 512 and y 511 maps to 1.
			return height - y;
		}

		/// <summary>
		/// Transforms bottom y to left top y.
		/// Unity's texture coordinates are on bottom-left,
		/// so we need to transform it to top-left
		/// </summary>
		private static int TransformToLeftTop_y(float y, int height)
		{
			// The float is cut toward zero before flipping.
			return height - (int)y;
		}

		/// <summary>
		/// 1D array coordinates system
		/// Flat2DArray
		/// </summary>
		private class Flat2DArray
		{
			/// <summary>
			/// Row-major: index = x + y * width, and row 0 is the first row of the GetPixels data.
			/// </summary>
			public Color[] data;
			private readonly int height;
			private readonly int width;

			public Flat2DArray(int height, int width, Color[] data)
			{
				this.height = height;
				this.width = width;
				this.data = data;
			}

			/// <summary>
			/// Access data with 2D coordinates
			/// </summary>
			/// <param name="x">X.</param>
			/// <param name="y">Y.</param>
			public Color this[int x, int y]
			{
				// With width 512, (3, 2) maps to index 1027.
				get { return data[x + y * this.width]; }
				set { data[x + y * this.width] = value; }
			}
		}

		//Simple point struct
		private struct Point
		{
			public int X;
			public int Y;

			public Point(int x, int y)
			{
				this.X = x;
				this.Y = y;
			}
		}
	}
}
