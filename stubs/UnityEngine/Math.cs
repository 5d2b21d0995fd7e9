// Stand-in for the Unity 3 engine: vectors, rotations, rectangles, colours and random numbers.
using System;

namespace UnityEngine {
	/// <summary>
	/// A point or direction on a plane; screen points have their origin bottom left.
	/// </summary>
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x=x; this.y=y; }
		public static Vector2 zero { get { return new Vector2(0,0); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x+b.x,a.y+b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x-b.x,a.y-b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x,v.y,0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x,v.y); }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x-b.x)*(a.x-b.x)+(a.y-b.y)*(a.y-b.y)); }
	}
	
	/// <summary>
	/// A point or direction in the world; y is up and z forward.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x=x; this.y=y; this.z=z; }
		
		public static Vector3 zero { get { return new Vector3(0,0,0); } }
		public static Vector3 one { get { return new Vector3(1,1,1); } }
		public static Vector3 forward { get { return new Vector3(0,0,1); } }
		public static Vector3 back { get { return new Vector3(0,0,-1); } }
		public static Vector3 up { get { return new Vector3(0,1,0); } }
		public static Vector3 right { get { return new Vector3(1,0,0); } }
		public static Vector3 left { get { return new Vector3(-1,0,0); } }
		
		public float magnitude { get { return (float)Math.Sqrt(x*x+y*y+z*z); } }
		public Vector3 normalized { get { float m=magnitude; return m>1e-5f ? this/m : zero; } }
		
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x-b.x,a.y-b.y,a.z-b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x*d,a.y*d,a.z*d); }
		public static Vector3 operator *(float d, Vector3 a) { return a*d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x/d,a.y/d,a.z/d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a-b).magnitude<1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a==b); }
		public override bool Equals(object o) { return o is Vector3 && this==(Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode()^y.GetHashCode()^z.GetHashCode(); }
		public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})",x,y,z); }
		
		public static float Dot(Vector3 a, Vector3 b) { return a.x*b.x+a.y*b.y+a.z*b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y*b.z-a.z*b.y,a.z*b.x-a.x*b.z,a.x*b.y-a.y*b.x); }
		public static float Distance(Vector3 a, Vector3 b) { return (a-b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t=Mathf.Clamp(t,0f,1f); return a+(b-a)*t; }
		
		/// <summary>
		/// A critically damped spring towards target, reaching it in about smoothTime.
		/// </summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
			// Unlike Unity's SmoothDamp, this one takes no maxSpeed and has no check that stops
			// the result from passing the target.
			float omega=2f/Math.Max(0.0001f,smoothTime);
			float x=omega*Time.deltaTime;
			float decay=1f/(1f+x+0.48f*x*x+0.235f*x*x*x);
			Vector3 change=current-target;
			Vector3 temp=(currentVelocity+omega*change)*Time.deltaTime;
			currentVelocity=(currentVelocity-omega*temp)*decay;
			return target+(change+temp)*decay;
		}
	}
	
	/// <summary>
	/// A rotation; Euler angles turn about z, then x, then y, in degrees.
	/// </summary>
	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x=x; this.y=y; this.z=z; this.w=w; }
		
		public static Quaternion identity { get { return new Quaternion(0,0,0,1); } }
		
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y, a.w*b.y+a.y*b.w+a.z*b.x-a.x*b.z,
				a.w*b.z+a.z*b.w+a.x*b.y-a.y*b.x, a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z);
		}
		
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r=q*new Quaternion(v.x,v.y,v.z,0)*Inverse(q);
			return new Vector3(r.x,r.y,r.z);
		}
		
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x,-q.y,-q.z,q.w); }
		
		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			double half=angle*Math.PI/360;
			Vector3 a=axis.normalized*(float)Math.Sin(half);
			return new Quaternion(a.x,a.y,a.z,(float)Math.Cos(half));
		}
		
		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y,Vector3.up)*AngleAxis(x,Vector3.right)*AngleAxis(z,Vector3.forward);
		}
		
		/// <summary>
		/// Turns forward onto the direction with up kept as near the world's up as it can be.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward) {
			Vector3 f=forward.normalized;
			if (f==Vector3.zero) return identity;
			Vector3 r=Vector3.Cross(Vector3.up,f).normalized;
			if (r==Vector3.zero) return AngleAxis(f.y>0 ? -90 : 90,Vector3.right);
			Vector3 u=Vector3.Cross(f,r);
			float trace=r.x+u.y+f.z;
			if (trace>0) {
				float s=(float)Math.Sqrt(trace+1)*2;
				return new Quaternion((u.z-f.y)/s,(f.x-r.z)/s,(r.y-u.x)/s,s/4);
			}
			if (r.x>u.y && r.x>f.z) {
				float s=(float)Math.Sqrt(1+r.x-u.y-f.z)*2;
				return new Quaternion(s/4,(u.x+r.y)/s,(f.x+r.z)/s,(u.z-f.y)/s);
			}
			if (u.y>f.z) {
				float s=(float)Math.Sqrt(1+u.y-r.x-f.z)*2;
				return new Quaternion((u.x+r.y)/s,s/4,(f.y+u.z)/s,(f.x-r.z)/s);
			}
			float t=(float)Math.Sqrt(1+f.z-r.x-u.y)*2;
			return new Quaternion((f.x+r.z)/t,(f.y+u.z)/t,t/4,(r.y-u.x)/t);
		}
		
		static float Dot(Quaternion a, Quaternion b) { return a.x*b.x+a.y*b.y+a.z*b.z+a.w*b.w; }
		
		public static float Angle(Quaternion a, Quaternion b) {
			return (float)(Math.Acos(Math.Min(Math.Abs(Dot(a,b)),1f))*360/Math.PI);
		}
		
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t=Mathf.Clamp(t,0f,1f);
			float dot=Dot(a,b);
			if (dot<0) { b=new Quaternion(-b.x,-b.y,-b.z,-b.w); dot=-dot; }
			double wa=1-t, wb=t;
			if (dot<0.9995f) {
				double theta=Math.Acos(dot);
				wa=Math.Sin((1-t)*theta)/Math.Sin(theta);
				wb=Math.Sin(t*theta)/Math.Sin(theta);
			}
			Quaternion q=new Quaternion((float)(a.x*wa+b.x*wb),(float)(a.y*wa+b.y*wb),(float)(a.z*wa+b.z*wb),(float)(a.w*wa+b.w*wb));
			float m=(float)Math.Sqrt(Dot(q,q));
			return new Quaternion(q.x/m,q.y/m,q.z/m,q.w/m);
		}
	}
	
	/// <summary>
	/// A rectangle; GUI rectangles have their origin top left, pixel insets bottom left.
	/// </summary>
	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x=x; this.y=y; this.width=width; this.height=height; }
		public bool Contains(Vector2 point) { return point.x>=x && point.x<x+width && point.y>=y && point.y<y+height; }
	}
	
	/// <summary>
	/// Padding of a GUIStyle.
	/// </summary>
	[Serializable]
	public class RectOffset {
		public int left, right, top, bottom;
		public RectOffset() {}
		public RectOffset(int left, int right, int top, int bottom) { this.left=left; this.right=right; this.top=top; this.bottom=bottom; }
	}
	
	/// <summary>
	/// A colour with alpha, each part from 0 to 1.
	/// </summary>
	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r=r; this.g=g; this.b=b; this.a=a; }
		public static Color red { get { return new Color(1,0,0,1); } }
		public static Color green { get { return new Color(0,1,0,1); } }
		public static Color white { get { return new Color(1,1,1,1); } }
		public static Color Lerp(Color a, Color b, float t) {
			t=Mathf.Clamp(t,0f,1f);
			return new Color(a.r+(b.r-a.r)*t,a.g+(b.g-a.g)*t,a.b+(b.b-a.b)*t,a.a+(b.a-a.a)*t);
		}
	}
	
	/// <summary>
	/// An axis-aligned box.
	/// </summary>
	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center=center; this.size=size; }
		
		/// <summary>
		/// Distance along the ray at which it enters the box; false when it misses or starts inside.
		/// </summary>
		internal bool Enters(Ray ray, out float distance) {
			float near=float.NegativeInfinity, far=float.PositiveInfinity;
			float[] o={ray.origin.x,ray.origin.y,ray.origin.z}, d={ray.direction.x,ray.direction.y,ray.direction.z};
			float[] min={center.x-size.x/2,center.y-size.y/2,center.z-size.z/2}, max={center.x+size.x/2,center.y+size.y/2,center.z+size.z/2};
			for (int i=0; i<3; i++) {
				if (Math.Abs(d[i])<1e-7f) {
					if (o[i]<min[i] || o[i]>max[i]) near=float.PositiveInfinity;
					continue;
				}
				float t1=(min[i]-o[i])/d[i], t2=(max[i]-o[i])/d[i];
				near=Math.Max(near,Math.Min(t1,t2));
				far=Math.Min(far,Math.Max(t1,t2));
			}
			distance=near;
			return near>0 && near<=far;
		}
	}
	
	/// <summary>
	/// A half-line with a unit direction.
	/// </summary>
	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin=origin; this.direction=direction.normalized; }
	}
	
	/// <summary>
	/// Unity's math helpers.
	/// </summary>
	public static class Mathf {
		public const float Infinity=float.PositiveInfinity;
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int Clamp(int value, int min, int max) { return Math.Min(Math.Max(value,min),max); }
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value,min),max); }
	}
	
	/// <summary>
	/// Random numbers; the int Range excludes its max, the float one includes it.
	/// </summary>
	public static class Random {
		/// <summary>
		/// Seeded with 1, so every run gives the same numbers, whereas Unity seeds its generator
		/// differently on each run.
		/// </summary>
		internal static System.Random source=new System.Random(1);
		public static int Range(int min, int max) { return max<=min ? min : source.Next(min,max); }
		public static float Range(float min, float max) { return min+(float)source.NextDouble()*(max-min); }
	}
}
