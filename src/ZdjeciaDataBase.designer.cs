#pragma warning disable 1591

namespace Zdjecia
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Zdjecia")]
	public partial class ZdjeciaDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		public ZdjeciaDataContext() : 
				base(global::System.Configuration.ConfigurationManager.ConnectionStrings["ZdjeciaConnectionString"].ConnectionString, mappingSource)
		{
		}
		
		public ZdjeciaDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public ZdjeciaDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		public ZdjeciaDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public ZdjeciaDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public System.Data.Linq.Table<Kategoria> Kategorias
		{
			get
			{
				return this.GetTable<Kategoria>();
			}
		}
		
		public System.Data.Linq.Table<Zdjecie> Zdjecies
		{
			get
			{
				return this.GetTable<Zdjecie>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Kategorie")]
	public partial class Kategoria : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Id;
		
		private string _NazwaKategorii;
		
		private string _NazwaPodkatalogu;

		#region Extensibility Method Definitions
		partial void OnIdChanging(int value);
		partial void OnIdChanged();
		partial void OnNazwaKategoriiChanging(string value);
		partial void OnNazwaKategoriiChanged();
		partial void OnNazwaPodkataloguChanging(string value);
		partial void OnNazwaPodkataloguChanged();

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		
		public Kategoria()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.OnIdChanging(value);
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
					this.OnIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NazwaKategorii", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string NazwaKategorii
		{
			get
			{
				return this._NazwaKategorii;
			}
			set
			{
				if ((this._NazwaKategorii != value))
				{
					this.OnNazwaKategoriiChanging(value);
					this.SendPropertyChanging();
					this._NazwaKategorii = value;
					this.SendPropertyChanged("NazwaKategorii");
					this.OnNazwaKategoriiChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NazwaPodkatalogu", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string NazwaPodkatalogu
		{
			get
			{
				return this._NazwaPodkatalogu;
			}
			set
			{
				if ((this._NazwaPodkatalogu != value))
				{
					this.OnNazwaPodkataloguChanging(value);
					this.SendPropertyChanging();
					this._NazwaPodkatalogu = value;
					this.SendPropertyChanged("NazwaPodkatalogu");
					this.OnNazwaPodkataloguChanged();
				}
			}
		}

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Zdjecia")]
	public partial class Zdjecie : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Id;
		
		private string _ŚcieżkaPliku;
		
		private string _ŚcieżkaPlikuMiniatury;
		
		private string _Kategoria;
		
		private System.DateTime _DataUmieszczeniaWZbiorze;
		
		private bool _Publiczny;
		
		private string _Opis;
		
		private int _Szerokość;
		
		private int _Wysokość;

		#region Extensibility Method Definitions
		partial void OnIdChanging(int value);
		partial void OnIdChanged();
		partial void OnŚcieżkaPlikuChanging(string value);
		partial void OnŚcieżkaPlikuChanged();
		partial void OnŚcieżkaPlikuMiniaturyChanging(string value);
		partial void OnŚcieżkaPlikuMiniaturyChanged();
		partial void OnKategoriaChanging(string value);
		partial void OnKategoriaChanged();
		partial void OnDataUmieszczeniaWZbiorzeChanging(System.DateTime value);
		partial void OnDataUmieszczeniaWZbiorzeChanged();
		partial void OnPublicznyChanging(bool value);
		partial void OnPublicznyChanged();
		partial void OnOpisChanging(string value);
		partial void OnOpisChanged();
		partial void OnSzerokośćChanging(int value);
		partial void OnSzerokośćChanged();
		partial void OnWysokośćChanging(int value);
		partial void OnWysokośćChanged();

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		
		public Zdjecie()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.OnIdChanging(value);
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
					this.OnIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ŚcieżkaPliku", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string ŚcieżkaPliku
		{
			get
			{
				return this._ŚcieżkaPliku;
			}
			set
			{
				if ((this._ŚcieżkaPliku != value))
				{
					this.OnŚcieżkaPlikuChanging(value);
					this.SendPropertyChanging();
					this._ŚcieżkaPliku = value;
					this.SendPropertyChanged("ŚcieżkaPliku");
					this.OnŚcieżkaPlikuChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ŚcieżkaPlikuMiniatury", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string ŚcieżkaPlikuMiniatury
		{
			get
			{
				return this._ŚcieżkaPlikuMiniatury;
			}
			set
			{
				if ((this._ŚcieżkaPlikuMiniatury != value))
				{
					this.OnŚcieżkaPlikuMiniaturyChanging(value);
					this.SendPropertyChanging();
					this._ŚcieżkaPlikuMiniatury = value;
					this.SendPropertyChanged("ŚcieżkaPlikuMiniatury");
					this.OnŚcieżkaPlikuMiniaturyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Kategoria", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string Kategoria
		{
			get
			{
				return this._Kategoria;
			}
			set
			{
				if ((this._Kategoria != value))
				{
					this.OnKategoriaChanging(value);
					this.SendPropertyChanging();
					this._Kategoria = value;
					this.SendPropertyChanged("Kategoria");
					this.OnKategoriaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataUmieszczeniaWZbiorze", DbType="DateTime NOT NULL")]
		public System.DateTime DataUmieszczeniaWZbiorze
		{
			get
			{
				return this._DataUmieszczeniaWZbiorze;
			}
			set
			{
				if ((this._DataUmieszczeniaWZbiorze != value))
				{
					this.OnDataUmieszczeniaWZbiorzeChanging(value);
					this.SendPropertyChanging();
					this._DataUmieszczeniaWZbiorze = value;
					this.SendPropertyChanged("DataUmieszczeniaWZbiorze");
					this.OnDataUmieszczeniaWZbiorzeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Publiczny", DbType="Bit NOT NULL")]
		public bool Publiczny
		{
			get
			{
				return this._Publiczny;
			}
			set
			{
				if ((this._Publiczny != value))
				{
					this.OnPublicznyChanging(value);
					this.SendPropertyChanging();
					this._Publiczny = value;
					this.SendPropertyChanged("Publiczny");
					this.OnPublicznyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Opis", DbType="NVarChar(MAX)")]
		public string Opis
		{
			get
			{
				return this._Opis;
			}
			set
			{
				if ((this._Opis != value))
				{
					this.OnOpisChanging(value);
					this.SendPropertyChanging();
					this._Opis = value;
					this.SendPropertyChanged("Opis");
					this.OnOpisChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Szerokość", DbType="Int NOT NULL")]
		public int Szerokość
		{
			get
			{
				return this._Szerokość;
			}
			set
			{
				if ((this._Szerokość != value))
				{
					this.OnSzerokośćChanging(value);
					this.SendPropertyChanging();
					this._Szerokość = value;
					this.SendPropertyChanged("Szerokość");
					this.OnSzerokośćChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Wysokość", DbType="Int NOT NULL")]
		public int Wysokość
		{
			get
			{
				return this._Wysokość;
			}
			set
			{
				if ((this._Wysokość != value))
				{
					this.OnWysokośćChanging(value);
					this.SendPropertyChanging();
					this._Wysokość = value;
					this.SendPropertyChanged("Wysokość");
					this.OnWysokośćChanged();
				}
			}
		}

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;
	}
}
#pragma warning restore 1591
