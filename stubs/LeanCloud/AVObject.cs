// Stand-in for LeanCloud's cloud objects (AVObject, AVUser, AVException): an object's class, id, times and fields, saved
// to the local store (LeanCloudStore) instead of the cloud.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LeanCloud
{
	public class AVObject : IEnumerable<KeyValuePair<string, object>>
	{
		internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public AVObject(string className)
		{
			ClassName = className;
		}

		public string ClassName { get; private set; }

		public string ObjectId { get; set; }

		public DateTime? CreatedAt { get; internal set; }

		public DateTime? UpdatedAt { get; internal set; }

		public object this[string key]
		{
			get
			{
				switch (key)
				{
					case "objectId": return ObjectId;
					case "createdAt": return CreatedAt;
					case "updatedAt": return UpdatedAt;
				}
				return fields[key];
			}
			set { fields[key] = value; }
		}

		public void Add(string key, object value)
		{
			fields.Add(key, value);
		}

		public T Get<T>(string key)
		{
			object value = this[key];
			if (value == null || value is T)
				return (T)value;
			return (T)Convert.ChangeType(value, typeof(T));
		}

		public Task SaveAsync()
		{
			LeanCloudStore.Save(this);
			return Task.FromResult(true);
		}

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			return fields.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class AVUser : AVObject
	{
		public AVUser() : base("_User") { }

		public string Username
		{
			get { return fields.TryGetValue("username", out object v) ? (string)v : null; }
			set { fields["username"] = value; }
		}

		public string Password
		{
			set { fields["password"] = value; }
		}

		public string Email
		{
			get { return fields.TryGetValue("email", out object v) ? (string)v : null; }
			set { fields["email"] = value; }
		}

		// Signs up as a new user: fails if the user name is taken, else the user is saved and gets its id.
		public Task SignUpAsync()
		{
			foreach (AVObject u in LeanCloudStore.Find("_User", new Dictionary<string, object> { { "username", Username } }))
				return Task.FromException(new AVException(202, "Username has already been taken."));
			LeanCloudStore.Save(this);
			return Task.FromResult(true);
		}
	}

	public class AVException : Exception
	{
		public AVException(int code, string message) : base(message)
		{
			Code = code;
		}

		public int Code { get; private set; }
	}
}
